/*
 * Lets managed code receive scan state changes from native code by subclassing a listener and
 * overriding onScanStateChange. The public constructor creates an owning native listener and
 * connects one static delegate to it. Native code calls that delegate with the listener's native
 * pointer, which is looked up in a static table of weak handles to reach the managed instance.
 * Dispose deletes the native listener and then removes its table entry. The table lock serializes
 * registration, removal and dispatch across threads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper
{ 
  public class IScanStateListenerProxy : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    /// <summary>
    /// Weak handle to this instance, stored in the callback table and freed when the instance is
    /// disposed.
    /// </summary>
    private GCHandle gch;

    internal IScanStateListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetCPtr(IScanStateListenerProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IScanStateListenerProxy() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            ScannerNative.delete_IScanStateListenerProxy(swigCPtr);
            // Runs before the handle is zeroed below, because the table entry is keyed by that
            // handle.
            UnRegisterCallbacks();
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      return (obj is IScanStateListenerProxy) && (this.swigCPtr.Handle == ((IScanStateListenerProxy)obj).swigCPtr.Handle);
    }

    public override int GetHashCode() {
      return (int)(swigCPtr.Handle.ToInt64());
    }

    public virtual void onScanStateChange(ScanStateUpdateProxy scanStateUpdate) {
      ScannerNative.IScanStateListenerProxy_onScanStateChange(swigCPtr, ScanStateUpdateProxy.GetCPtr(scanStateUpdate));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    /// <summary>
    /// The pending-error check runs before registration, so a failed native creation throws before
    /// any table entry is added or the delegate is connected.
    /// </summary>
    public IScanStateListenerProxy() : this(ScannerNative.new_IScanStateListenerProxy(), true) {
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      RegisterCallbacks();
    }

    #region "SWIG_surface_v1"

    public delegate void SwigDelegateIScanStateListenerProxy_0(IntPtr javaPeerSwigRef, IntPtr swigValue);
    /// <summary>
    /// Held in a static field so that the single delegate handed to native code stays reachable,
    /// and all instances share it.
    /// </summary>
    private static SwigDelegateIScanStateListenerProxy_0 SwigDelegateIScanStateListenerProxy_0Instance = new SwigDelegateIScanStateListenerProxy_0(SwigDirectorIScanStateListenerProxy_onScanStateChange);
    /// <summary>
    /// The exact parameter list a method must have to count as a match.
    /// </summary>
    private static Type[] SwigMethodTypesIScanStateListenerProxy0 = new Type[] {typeof(ScanStateUpdateProxy) };

    private void RegisterCallbacks() {
      System.Collections.Generic.Dictionary<IntPtr, GCHandle> lockHandleDictionary = swigCallbacks;
      // Only non-owning instances created internally skip this, so they never receive callbacks.
      // Weak, so the table alone does not keep the listener alive and its finalizer still runs.
      GCHandle handle = GCHandle.Alloc(this, GCHandleType.Weak);
      gch = handle;

      if (SwigToDerivedMethodExists("onScanStateChange", SwigMethodTypesIScanStateListenerProxy0)) {
        lock (lockHandleDictionary) {
          // Dictionary.Add throws on an existing key, so two registered listeners cannot share one
          // native pointer.
          swigCallbacks.Add(swigCPtr.Handle, gch);
        }
      }
      // The delegate is connected whether or not an entry was added. Without an entry, callbacks
      // for this pointer find nothing and do nothing.
      ScannerNative.IScanStateListenerProxy_director_connect(swigCPtr, SwigDelegateIScanStateListenerProxy_0Instance);
    }

    private void UnRegisterCallbacks() {
      System.Collections.Generic.Dictionary<IntPtr, GCHandle> lockHandleDictionary = swigCallbacks;
      lock(lockHandleDictionary) {
        swigCallbacks.Remove(swigCPtr.Handle);
        gch.Free();
      }
    }

    private bool SwigToDerivedMethodExists(string methodName, Type[] methodTypes) {
      System.Reflection.BindingFlags bindingFlags = 
        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
      System.Reflection.MethodInfo m = null;
      // Reflects on the runtime type, so a subclass override is found. The first method with the
      // same name and identical parameter types wins, and the declaring-type check accepts this
      // class as well as any subclass.
      System.Reflection.MethodInfo[] methods = GetType().GetMethods(bindingFlags);
      for (int i = 0; i < methods.Length; ++i) {
        if(methods[i].Name == methodName) {
          System.Reflection.ParameterInfo[] methodInfoParams = methods[i].GetParameters();
          if(methodInfoParams != null && methodInfoParams.Length == methodTypes.Length) {
            bool match = true;
            for(int j = 0; j < methodInfoParams.Length; j++) {
              if((methodInfoParams[j].ParameterType != methodTypes[j])) {
                match = false;
                if(!match)
                  break;
              }
            }
            if(match) {
              m = methods[i];
              break;
            }
          }
        }
      }
      return m != null && (typeof(IScanStateListenerProxy).IsAssignableFrom(m.DeclaringType));
    }

    private static void SwigDirectorIScanStateListenerProxy_onScanStateChange(IntPtr javaPeerSwigRef, IntPtr swigValue) {
      System.Collections.Generic.Dictionary<IntPtr, GCHandle> lockHandleDictionary = swigCallbacks;
      lock(lockHandleDictionary) {
        // A callback for a listener with no override, one already disposed or one already
        // collected is dropped.
        GCHandle target;
        var listener = swigCallbacks.TryGetValue(javaPeerSwigRef, out target) ? (IScanStateListenerProxy)target.Target : null;
        // The update is wrapped as non-owning, so the wrapper never deletes the native value. The
        // handler runs while the table lock is held, so a dispose on another thread waits until it
        // returns.
        if (listener != null) listener.onScanStateChange(new ScanStateUpdateProxy(swigValue, false));
      }
    }

    #endregion
    /// <summary>
    /// Keyed by native pointer and shared by every instance, this table maps native callbacks back
    /// to managed listeners.
    /// </summary>
    private static Dictionary<IntPtr,GCHandle> swigCallbacks = new Dictionary<IntPtr,GCHandle>();
  }
}
