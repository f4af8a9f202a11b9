/*
 * Wraps a native scan data update that pairs a point set with a point format value. The public
 * constructor builds an owned native object from the point set's native pointer and the format's
 * int value. The getters read those values back through ScannerNative and rethrow any pending
 * native exception. Equality and hashing compare native addresses, not contents.
 */
using System;
using System.Runtime.InteropServices;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class ScanDataUpdateProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native update object.
  /// </summary>
  protected bool swigCMemOwn;

  internal ScanDataUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ScanDataUpdateProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ScanDataUpdateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerNative.delete_ScanDataUpdateProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool r;

    ScanDataUpdateProxy eq = obj as ScanDataUpdateProxy;
    if (eq == null)
    {
        r = false;
    }
    else
    {
        // Two wrappers over the same native object are equal. After Dispose the handle is zero, so
        // disposed instances equal each other.
        r = (swigCPtr.Handle.ToInt64() == eq.swigCPtr.Handle.ToInt64());
    }
    return r;
  }

  public override int GetHashCode() {
    // Truncating the 64-bit address keeps the hash consistent with Equals, because equal addresses
    // give equal hashes.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The point set is passed as its native pointer and the format enum as its int value; the new
  /// native object is owned.
  /// </summary>
  public ScanDataUpdateProxy(I3DPointVector pointSet, PointFormatTypeProxy pointFormateType) : this(ScannerNative.new_ScanDataUpdateProxy(I3DPointVector.GetCPtr(pointSet), (int)pointFormateType), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public I3DPointVector getPointSet() {
    // Passing true means the returned I3DPointVector owns its native vector and frees it on its
    // own Dispose, apart from this proxy.
    I3DPointVector ret = new I3DPointVector(ScannerNative.ScanDataUpdateProxy_getPointSet(swigCPtr), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public PointFormatTypeProxy getPointFormatType() {
    int ret = ScannerNative.ScanDataUpdateProxy_getPointFormatType(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (PointFormatTypeProxy)ret;
  }

}

}
