/*
 * Wraps a native scan estimate and exposes its time estimate and three point counts. Each getter
 * passes the stored native pointer to its native function, then rethrows any exception native code
 * left pending. Dispose deletes the native object only when this wrapper owns it.
 * IScanParameterProxy.estimateScan creates these wrappers as owners, so disposing such an estimate
 * frees it.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class IScanEstimateProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IScanEstimateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IScanEstimateProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanEstimateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero pointer means this wrapper is already disposed, so repeated calls do nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IScanEstimateProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public override bool Equals(object obj) {
        bool cmp = false;
        IScanEstimateProxy proxy = obj as IScanEstimateProxy;
        if (proxy != null)
            cmp = (swigCPtr.Handle == (proxy).swigCPtr.Handle); 

        return cmp;
    }

    public override int GetHashCode() {
        // The hash is derived from the same pointer that Equals compares, which keeps the two
        // consistent.
        return (int)((IntPtr) swigCPtr.Handle).ToInt64();
    }

  public virtual TimeEstimateProxy getTimeEstimate() {
    // The time estimate is wrapped with the ownership flag off.
    TimeEstimateProxy ret = new TimeEstimateProxy(ScannerNative.IScanEstimateProxy_getTimeEstimate(swigCPtr), false);
    // Native errors are stored as pending rather than thrown across the native boundary; this
    // check rethrows them as managed exceptions.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual int getPointsNumberRemaining() {
    int ret = ScannerNative.IScanEstimateProxy_getPointsNumberRemaining(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual int getPointsNumberScanned() {
    int ret = ScannerNative.IScanEstimateProxy_getPointsNumberScanned(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual int getPointsNumberPredicted() {
    int ret = ScannerNative.IScanEstimateProxy_getPointsNumberPredicted(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }
}

}
