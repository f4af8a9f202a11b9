/*
 * A native pair of angles, either owned or borrowed. The public constructor allocates a pair and
 * takes ownership, while the internal one wraps an existing pointer with the given flag. Both
 * getters check the native pending-exception flag after reading.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/// <summary>
/// A native pair of angles in radians.
/// </summary>
public class SphericalAnglesProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SphericalAnglesProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle for native calls.
  /// </summary>
  internal static HandleRef getCPtr(SphericalAnglesProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SphericalAnglesProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native pair only when owned, clearing the flag first. Later calls find a zero
  /// handle and do nothing further.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_SphericalAnglesProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Allocates a native pair from the two doubles and wraps it with ownership true, so Dispose or
  /// the finalizer deletes it. A native error is rethrown as a managed exception.
  /// </summary>
  public SphericalAnglesProxy(double horizontalAngle, double verticalAngle) : this(ScannerNative.new_SphericalAnglesProxy(horizontalAngle, verticalAngle), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public double getHorizontalAngle() {
    double ret = ScannerNative.SphericalAnglesProxy_getHorizontalAngle(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getVerticalAngle() {
    double ret = ScannerNative.SphericalAnglesProxy_getVerticalAngle(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
