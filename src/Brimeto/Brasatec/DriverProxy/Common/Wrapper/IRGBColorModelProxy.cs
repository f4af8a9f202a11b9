/*
 * A view of a native RGB colour that reads each channel as a byte, from 0 to 255, through its own
 * pointer. Its IColorProxy base holds the upcast pointer. Neither class frees anything.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class IRGBColorModelProxy : IColorProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// Upcasts the pointer for the base before this class stores the raw one, so each level calls
  /// native code with the pointer of its own type.
  /// </summary>
  internal IRGBColorModelProxy(IntPtr cPtr) : base(ScannerNative.IRGBColorModelProxy_SWIGUpcast(cPtr)) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IRGBColorModelProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public byte getRed() {
    byte ret = ScannerNative.IRGBColorModelProxy_getRed(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public byte getGreen() {
    byte ret = ScannerNative.IRGBColorModelProxy_getGreen(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public byte getBlue() {
    byte ret = ScannerNative.IRGBColorModelProxy_getBlue(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
