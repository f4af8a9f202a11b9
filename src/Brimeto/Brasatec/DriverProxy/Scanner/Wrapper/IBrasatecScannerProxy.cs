/*
 * Wraps a native scanner object for managed callers, passing listener registration, scan control
 * and parameter creation to ScannerNative entry points along with the held native pointer. After
 * each native call it checks ScannerNative.NativePendingException and rethrows any pending native
 * error, so a failure surfaces at the call that caused it. Native memory is freed only by a
 * wrapper built as owner: getBrasatecScanner returns a non-owning view, while createScanParameter
 * gives the caller ownership of the new parameter.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper
{
  public class IBrasatecScannerProxy : IBrasatecInterfaceProxy {
    private HandleRef swigCPtr;

    /// <summary>
    /// The base class receives the pointer from the upcast entry point, while this class keeps the
    /// original. Both share one ownership flag, so each level reaches the native object through the
    /// pointer type it expects.
    /// </summary>
    internal IBrasatecScannerProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IBrasatecScannerProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetCPtr(IBrasatecScannerProxy obj) {
      // A null wrapper becomes a zero handle, which is what native code receives when a null
      // listener or parameter is passed.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IBrasatecScannerProxy() {
      Dispose();
    }

    /// <summary>
    /// The lock on the instance stops a finalizer and an explicit call from both deleting. The
    /// delete runs only for an owning wrapper, and the handle is then zeroed, so a second call goes
    /// straight to the base cleanup.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            ScannerNative.delete_IBrasatecScannerProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override bool Equals(object obj) {
      // Equality is identity of the native pointer: two wrappers around one object compare equal
      // even if only one of them owns it.
      return (obj is IBrasatecScannerProxy) && (this.swigCPtr.Handle == ((IBrasatecScannerProxy)obj).swigCPtr.Handle);
    }

    public override int GetHashCode() {
      // The 64-bit address is truncated to int, so distinct pointers can share a hash code, but
      // equality still tells them apart.
      return (int)(swigCPtr.Handle.ToInt64());
    }

    public virtual void addScanDataListener(IScanDataListenerProxy listener) {
      // The same pending-error check follows the native call in every method below.
      ScannerNative.IBrasatecScannerProxy_addScanDataListener(swigCPtr, IScanDataListenerProxy.getCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void removeScanDataListener(IScanDataListenerProxy listener) {
      ScannerNative.IBrasatecScannerProxy_removeScanDataListener(swigCPtr, IScanDataListenerProxy.getCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void addScanProgressListener(IScanProgressListenerProxy listener) {
      ScannerNative.IBrasatecScannerProxy_addScanProgressListener(swigCPtr, IScanProgressListenerProxy.GetCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void removeScanProgressListener(IScanProgressListenerProxy listener) {
      ScannerNative.IBrasatecScannerProxy_removeScanProgressListener(swigCPtr, IScanProgressListenerProxy.GetCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void addScanStateListener(IScanStateListenerProxy listener) {
      ScannerNative.IBrasatecScannerProxy_addScanStateListener(swigCPtr, IScanStateListenerProxy.GetCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void removeScanStateListener(IScanStateListenerProxy listener) {
      ScannerNative.IBrasatecScannerProxy_removeScanStateListener(swigCPtr, IScanStateListenerProxy.GetCPtr(listener));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual ScanStateProxy getScanningState() {
      int ret = ScannerNative.IBrasatecScannerProxy_getScanningState(swigCPtr);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      // The native int is cast straight to the enum, so a value with no named member still
      // converts without error.
      return (ScanStateProxy)ret;
    }

    public virtual void startScan(IScanParameterProxy scanParameter) {
      ScannerNative.IBrasatecScannerProxy_startScan(swigCPtr, IScanParameterProxy.getCPtr(scanParameter));
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void stopScan() {
      ScannerNative.IBrasatecScannerProxy_stopScan(swigCPtr);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void suspendScan() {
      ScannerNative.IBrasatecScannerProxy_suspendScan(swigCPtr);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual void resumeScan() {
      ScannerNative.IBrasatecScannerProxy_resumeScan(swigCPtr);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    }

    public virtual IScanParameterProxy createScanParameter() {
      IntPtr cPtr = ScannerNative.IBrasatecScannerProxy_createScanParameter(swigCPtr);
      // Built as owner, so disposing or finalizing the returned parameter deletes the native
      // object. A zero pointer yields null.
      IScanParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanParameterProxy(cPtr, true);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IBrasatecScannerProxy getBrasatecScanner(IBrasatecInterfaceProxy iObj) {
      IntPtr cPtr = ScannerNative.IBrasatecScannerProxy_getBrasatecScanner(IBrasatecInterfaceProxy.getCPtr(iObj));
      // Built as non-owner, so disposing the result never deletes the native object. A zero
      // pointer yields null.
      IBrasatecScannerProxy ret = (cPtr == IntPtr.Zero) ? null : new IBrasatecScannerProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

  }
}
