/*
 * Lets native code deliver scan-progress updates to managed listeners, and lets managed code call
 * the native listener directly. The public constructor creates an owned native listener. After a
 * reflection check it maps that listener's pointer to a weak GCHandle in a static registry, then
 * hands a static delegate to the native side. Native callbacks enter through that delegate, look
 * up the proxy under the registry lock and call its onScanProgress, which a subclass can override.
 * Disposing an owning wrapper deletes the native listener and then removes its registry entry.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {
  using System;
  using ScanParameters;

  public class IScanProgressListenerProxy : IDisposable {
    private System.Runtime.InteropServices.HandleRef swigCPtr;
    /// <summary>
    /// When true, Dispose deletes the native object and drops its callback registration. It is
    /// cleared before the deletion so that a second Dispose cannot repeat it.
    /// </summary>
    protected bool swigCMemOwn;

    internal IScanProgressListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    internal static System.Runtime.InteropServices.HandleRef GetCPtr(IScanProgressListenerProxy obj) {
      return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IScanProgressListenerProxy() {
      Dispose();
    }

    /// <summary>
    /// Calls after the first, including the one from the finalizer, do nothing because the handle
    /// is then zero. A non-owning wrapper only forgets its pointer.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            ScannerNative.delete_IScanProgressListenerProxy(swigCPtr);
            // Must run before the handle is cleared below, because the registry is keyed by the
            // pointer still held in swigCPtr.
            DirectorCleanupOwned();
          }
          swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }


    public delegate void ScanProgressCallback(IntPtr jarg1, IntPtr jarg2);
    static Type[] methodArgumentTypesFor_onScanProgress = new Type[]{typeof(ScanProgressUpdateProxy)};

    /// <summary>
    /// Equality is by native pointer, so two wrappers of one native listener compare equal, as do
    /// any two disposed wrappers, whose handles are both zero.
    /// </summary>
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is IScanProgressListenerProxy) {
        IScanProgressListenerProxy p = (IScanProgressListenerProxy)obj;
        equal = (p.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
      }
      return equal;
    }

    public override int GetHashCode() {
      return (int)swigCPtr.Handle.ToInt64();
    }

    public virtual void onScanProgress(ScanProgressUpdateProxy scanProgressUpdate) {
        ScannerNative.IScanProgressListenerProxy_onScanProgress(swigCPtr, ScanProgressUpdateProxy.GetHandle(scanProgressUpdate));
        // A native error recorded as pending during the call is rethrown here as a managed
        // exception.
        if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public IScanProgressListenerProxy() : this(ScannerNative.new_IScanProgressListenerProxy(), true) {
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      SwigDirectorConnect();
    }

    void SwigDirectorConnect() {
      // The weak handle lets the proxy be collected while still registered; its Target then reads
      // null and callbacks for it are dropped.
      swigGCHandle = System.Runtime.InteropServices.GCHandle.Alloc(this, System.Runtime.InteropServices.GCHandleType.Weak);
      if (SwigDerivedClassHasMethod("onScanProgress", methodArgumentTypesFor_onScanProgress)) {
        lock(swigDirectorReferences) {
          swigDirectorReferences.Add(swigCPtr.Handle, swigGCHandle);
        }
      }
      ScannerNative.IScanProgressListenerProxy_director_connect(swigCPtr, swigDelegate0);
    }

    bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
      System.Reflection.MethodInfo methodInfo = null;
      System.Reflection.MethodInfo[] methods = this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
      foreach (System.Reflection.MethodInfo candidate in methods) {
        if (candidate.Name != methodName)
          continue;
        System.Reflection.ParameterInfo[] parameters = candidate.GetParameters();
        if (parameters == null || parameters.Length != methodTypes.Length)
          continue;
        bool matches = true;
        for (int i = 0; i < parameters.Length; i++) {
          if (parameters[i].ParameterType != methodTypes[i]) {
            matches = false;
            break;
          }
        }
        if (matches) {
          methodInfo = candidate;
          break;
        }
      }
      // For a plain IScanProgressListenerProxy the match is the class's own virtual
      // onScanProgress, whose DeclaringType is this class, so the result is true. A subclass
      // override also passes because its declaring type derives from this class.
      bool hasDerivedMethod = methodInfo != null && (methodInfo.DeclaringType == typeof(IScanProgressListenerProxy) || methodInfo.DeclaringType.IsSubclassOf(typeof(IScanProgressListenerProxy)));
      return hasDerivedMethod;
    }

    /// <summary>
    /// Native entry point: jproxy selects the registered managed proxy, and jobj is wrapped without
    /// ownership, so the native side keeps the update. With no proxy registered, or one already
    /// collected, the update is dropped.
    /// </summary>
    private static void SwigDirectorMethodonScanProgress(IntPtr jproxy, IntPtr jobj)  {
      System.Runtime.InteropServices.GCHandle gch;
      try {
        System.Threading.Monitor.Enter(swigDirectorReferences);
        // The lock is held through dispatch, so DirectorCleanupOwned on another thread cannot free
        // the GCHandle while the override runs.
        var proxy = swigDirectorReferences.TryGetValue(jproxy, out gch) ? (IScanProgressListenerProxy)(gch).Target : null;
        if (proxy != null) proxy.onScanProgress(new ScanProgressUpdateProxy(jobj, false));
      }
      finally {
        System.Threading.Monitor.Exit(swigDirectorReferences);
      }
    }

    /// <summary>
    /// Kept in a static field so the delegate handed to native code stays reachable for the life of
    /// the program.
    /// </summary>
    private static ScanProgressCallback swigDelegate0 = new ScanProgressCallback(SwigDirectorMethodonScanProgress);
    private System.Runtime.InteropServices.GCHandle swigGCHandle;
    void DirectorCleanupOwned() {
      lock(swigDirectorReferences) {
        swigDirectorReferences.Remove(swigCPtr.Handle);
        swigGCHandle.Free();
      }
    }

    /// <summary>
    /// Shared by all listeners, mapping native pointer to weak handle; it is read by the native
    /// entry point and guarded by locking the dictionary itself.
    /// </summary>
    private static System.Collections.Generic.Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle> swigDirectorReferences = new System.Collections.Generic.Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle>();
  }
}
