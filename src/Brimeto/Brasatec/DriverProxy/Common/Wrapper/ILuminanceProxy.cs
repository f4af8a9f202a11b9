/*
 * A handle to a native luminance value. It has no Dispose or finalizer, so it never frees the
 * object it points to. Its one helper downcasts it to the one-byte form.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class ILuminanceProxy {
  private HandleRef swigCPtr;

  internal ILuminanceProxy(IntPtr cPtr) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ILuminanceProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// A non-owning view of iObj as a one-byte luminance; null when it is not one.
  /// </summary>
  public static OneByteLuminanceProxy getOneByteLuminance(ILuminanceProxy iObj) {
    IntPtr cPtr = ScannerNative.ILuminanceProxy_getOneByteLuminance(ILuminanceProxy.getCPtr(iObj));
    // The view is built without ownership, since the class has no way to free it.
    OneByteLuminanceProxy ret = (cPtr == IntPtr.Zero) ? null : new OneByteLuminanceProxy(cPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
