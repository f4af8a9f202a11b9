namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/// <summary>
/// Base of the native points: what every point may carry besides its position, its luminance and
/// its colour.
/// </summary>
public class I2DPointProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal I2DPointProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(I2DPointProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~I2DPointProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_I2DPointProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A view of the point's luminance, valid as long as the point; null when the point has none.
  /// </summary>
  public static ILuminanceProxy getLuminance(I2DPointProxy iObj) {
    IntPtr cPtr = ScannerNative.I2DPointProxy_getLuminance(I2DPointProxy.getCPtr(iObj));
    ILuminanceProxy ret = (cPtr == IntPtr.Zero) ? null : new ILuminanceProxy(cPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A view of the point's colour, valid as long as the point; null when the point has none.
  /// </summary>
  public static IColorProxy getColor(I2DPointProxy iObj) {
    IntPtr cPtr = ScannerNative.I2DPointProxy_getColor(I2DPointProxy.getCPtr(iObj));
    IColorProxy ret = (cPtr == IntPtr.Zero) ? null : new IColorProxy(cPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
