/*
 * A handle to a native Cartesian point that reads its three coordinates. Each getter calls the
 * native function with this object's own pointer. It then checks the native pending-exception
 * flag, so a native failure surfaces as a managed exception after the call.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class Cartesian3DPointProxy : I3DPointProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer while this class keeps the raw one. The ownership flag
  /// lives in I2DPointProxy and is shared by the whole chain.
  /// </summary>
  internal Cartesian3DPointProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.Cartesian3DPointProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~Cartesian3DPointProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native point only when owned, clearing the flag first. Each base Dispose then sees
  /// the flag false and just zeroes its handle, so the native object is freed at most once.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_Cartesian3DPointProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public double getX() {
    double ret = ScannerNative.Cartesian3DPointProxy_getX(swigCPtr);
    // Reads the flag right after the native call, so a native error is thrown instead of returning
    // a meaningless value.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getY() {
    double ret = ScannerNative.Cartesian3DPointProxy_getY(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getZ() {
    double ret = ScannerNative.Cartesian3DPointProxy_getZ(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
