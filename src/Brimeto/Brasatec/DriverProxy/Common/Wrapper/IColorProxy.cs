namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class IColorProxy {
  private HandleRef swigCPtr;

  internal IColorProxy(IntPtr cPtr) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IColorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// A non-owning view of iObj as an RGB colour; null when it is not one.
  /// </summary>
  public static IRGBColorModelProxy getRGBColorModel(IColorProxy iObj) {
    IntPtr cPtr = ScannerNative.IColorProxy_getRGBColorModel(IColorProxy.getCPtr(iObj));
    IRGBColorModelProxy ret = (cPtr == IntPtr.Zero) ? null : new IRGBColorModelProxy(cPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
