/*
 * Wraps a native scan-data listener so that native code can call a managed onScanDataUpdate. The
 * public constructor creates and owns the native object, then connects it. Connecting hands native
 * code one static callback delegate and, when SwigDerivedClassHasMethod reports an
 * onScanDataUpdate override, stores a weak handle to this wrapper in a static dictionary keyed by
 * the native pointer. On each update the static callback finds the wrapper by pointer and calls
 * its virtual method. Dispose deletes an owned native object and removes its dictionary entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {
public partial class IScanDataListenerProxy : IDisposable {
  /// <summary>
  /// Set to zero by Dispose, so any later Dispose, including the finalizer's, does nothing.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared before the native delete, so the delete and disconnect happen at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Weak handle, so the static dictionary can reach this wrapper without keeping it from
  /// collection.
  /// </summary>
  private GCHandle swigGCHandle;

  public delegate void SwigDelegateIScanDataListenerProxy_0(IntPtr jarg1, IntPtr jarg2);
  private static Type[] SwigMethodTypes0 = new Type[] { typeof(ScanDataUpdateProxy) };
  /// <summary>
  /// Kept in a static field so the delegate given to native code is never collected while native
  /// code may still call it.
  /// </summary>
  private static SwigDelegateIScanDataListenerProxy_0 SwigDelegateIScanDataListenerProxy_0Mcs = new SwigDelegateIScanDataListenerProxy_0(SwigDirectoronScanDataUpdate);

  /// <summary>
  /// Shared by all instances; every read and write locks this dictionary.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> swigDelegates = new Dictionary<IntPtr, GCHandle>();

  internal IScanDataListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IScanDataListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanDataListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IScanDataListenerProxy(swigCPtr);
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public override bool Equals(object obj) {
        bool cmp = false;
        IScanDataListenerProxy proxy = obj as IScanDataListenerProxy;
        if (proxy != null)
            cmp = (swigCPtr.Handle == (proxy).swigCPtr.Handle); 

        return cmp;
    }

    public override int GetHashCode() {
        return (int)((IntPtr) swigCPtr.Handle).ToInt64();
    }

  public virtual void onScanDataUpdate(ScanDataUpdateProxy scanDataUpdate) {
    // The base version forwards to the native method.
    ScannerNative.IScanDataListenerProxy_onScanDataUpdate(swigCPtr, ScanDataUpdateProxy.GetHandle(scanDataUpdate));
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  /// <summary>
  /// The pending-exception check runs before connecting, so a failed native creation throws before
  /// any callback is registered.
  /// </summary>
  public IScanDataListenerProxy() : this(ScannerNative.new_IScanDataListenerProxy(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    SwigDirectorConnect();
  }

  // ---- DIRECTOR METHODS ----
  private void SwigDirectorConnect() {
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    if (SwigDerivedClassHasMethod("onScanDataUpdate", SwigMethodTypes0)) {
      var swigDelSet = swigDelegates;
      lock (swigDelSet) {
        swigDelegates.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    // Registers the callback even when no override exists; such callbacks find no entry in
    // swigDelegates and are dropped.
    ScannerNative.SwigDirectorIScanDataListenerProxy_director_connect(swigCPtr, SwigDelegateIScanDataListenerProxy_0Mcs);
  }

  private void SwigDirectorDisconnect() {
    var swigDelSet = swigDelegates;
    lock (swigDelSet) {
      // Removal and Free happen under the same lock the callback takes, so the callback never
      // reads a freed handle.
      swigDelSet.Remove(swigCPtr.Handle);
      swigGCHandle.Free();
    }
  }

  /// <summary>
  /// Invoked from native code; an update for an unregistered pointer, or for a wrapper already
  /// collected, is dropped.
  /// </summary>
  private static void SwigDirectoronScanDataUpdate(IntPtr cPtr1, IntPtr data) {
    var swigDelSet = swigDelegates;
    lock (swigDelSet) {
      GCHandle gch;
      // Target is null once the wrapper has been collected, which drops the update.
      var listener = swigDelSet.TryGetValue(cPtr1, out gch) ? (IScanDataListenerProxy)gch.Target : null;
      // The override runs while the dictionary is still locked, so connecting or disposing
      // listeners on other threads waits for it. The update is wrapped without ownership.
      if (listener != null) listener.onScanDataUpdate(new ScanDataUpdateProxy(data, false));
    }
  }
}

}
