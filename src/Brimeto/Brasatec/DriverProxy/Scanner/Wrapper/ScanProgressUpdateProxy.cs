/*
 * Wraps a native scan progress update that holds an estimate and a percentage done. Construction
 * creates an owned native object from the estimate's native pointer and the percentage. The
 * getters call ScannerNative and rethrow any exception the native side left pending. Equality and
 * hashing use the native address, and Dispose frees the native object only when this wrapper owns
 * it.
 */
using System;
using System.Runtime.InteropServices;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class ScanProgressUpdateProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for instances built by the public constructor; wrappers made from a raw pointer take
  /// ownership from their caller.
  /// </summary>
  protected bool swigCMemOwn;

  internal ScanProgressUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ScanProgressUpdateProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ScanProgressUpdateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerNative.delete_ScanProgressUpdateProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool r;

    ScanProgressUpdateProxy eq = obj as ScanProgressUpdateProxy;
    if (eq == null)
    {
        r = false;
    }
    else
    {
        // Equality is identity of the native object; two updates with the same values at different
        // addresses are unequal.
        r = (swigCPtr.Handle.ToInt64() == eq.swigCPtr.Handle.ToInt64());
    }
    return r;
  }

  public override int GetHashCode() {
    // Equal handles give equal hashes; the upper 32 bits of the address are dropped.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The estimate crosses over as its native pointer via getCPtr, and the percentage is passed
  /// unchanged.
  /// </summary>
  public ScanProgressUpdateProxy(IScanEstimateProxy scanEstimate, double precentageDone) : this(ScannerNative.new_ScanProgressUpdateProxy(IScanEstimateProxy.getCPtr(scanEstimate), precentageDone), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public IScanEstimateProxy getEstimate() {
    // Passing false means the returned estimate wrapper never deletes the native estimate; freeing
    // it is left to native code.
    IScanEstimateProxy ret = new IScanEstimateProxy(ScannerNative.ScanProgressUpdateProxy_getEstimate(swigCPtr), false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getPrecentageDone() {
    // The value is returned exactly as native code stores it, with no scaling or range check.
    double ret = ScannerNative.ScanProgressUpdateProxy_getPrecentageDone(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
