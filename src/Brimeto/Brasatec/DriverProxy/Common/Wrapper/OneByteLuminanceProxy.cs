/*
 * A view of a native luminance that reads it as one byte, from 0 to 255. The base receives the
 * upcast pointer.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class OneByteLuminanceProxy : ILuminanceProxy {
  private HandleRef swigCPtr;

  internal OneByteLuminanceProxy(IntPtr cPtr) : base(ScannerNative.OneByteLuminanceProxy_SWIGUpcast(cPtr)) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public byte getLuminance() {
    byte ret = ScannerNative.OneByteLuminanceProxy_getLuminance(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
