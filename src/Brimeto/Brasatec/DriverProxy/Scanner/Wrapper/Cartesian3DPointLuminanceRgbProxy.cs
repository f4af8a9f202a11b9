/*
 * Extends the luminance point wrapper with red, green and blue bytes, so one native object is seen
 * through three levels of managed proxy. Each level keeps its own handle to the same object,
 * obtained by upcasting the pointer on the way down the constructor chain. The native object can
 * be built from three separate color bytes or from a color model proxy.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class Cartesian3DPointLuminanceRgbProxy : Cartesian3DPointAndLuminanceProxy {
  private HandleRef lr;

  /// <summary>
  /// The pointer is upcast to the luminance point type for the base constructor, while lr keeps the
  /// pointer to this most-derived type.
  /// </summary>
  internal Cartesian3DPointLuminanceRgbProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.Cartesian3DPointLuminanceRgbProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    lr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(Cartesian3DPointLuminanceRgbProxy obj) {
    if (obj == null) {
      return new HandleRef(null, IntPtr.Zero);
    }
    return obj.lr;
  }

  ~Cartesian3DPointLuminanceRgbProxy() {
    ((Brimeto.Brasatec.DriverProxy.Common.Wrapper.I2DPointProxy)this).Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // swigCMemOwn is shared with the base classes, so this most-derived Dispose performs the
      // single native delete. The base Dispose that follows finds ownership already cleared and
      // only zeroes its own handle.
      if (lr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_Cartesian3DPointLuminanceRgbProxy(lr);
        }
        lr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null)
      return false;
    Cartesian3DPointLuminanceRgbProxy tmp = obj as Cartesian3DPointLuminanceRgbProxy;
    if (tmp == null)
      return false;

    // Compares the most-derived handles, so a proxy of the plain luminance type is never equal to
    // one of this type through this method.
    return (((long)tmp.lr.Handle) == ((long)lr.Handle));
  }
  public override int GetHashCode() {
    // The 64-bit address is truncated to int, as in the base class.
    return (int)((long)lr.Handle);
  }


  /// <summary>
  /// Creates a new native point that this proxy owns and deletes on Dispose.
  /// </summary>
  public Cartesian3DPointLuminanceRgbProxy(double x, double y, double z, byte luminance, byte red, byte green, byte blue) : this(ScannerNative.new_Cartesian3DPointLuminanceRgbProxy__SWIG_0(x, y, z, luminance, red, green, blue), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }


  /// <summary>
  /// Builds the same point from a color model object instead of three bytes; only the model's
  /// native pointer, taken through getCPtr, reaches the native constructor.
  /// </summary>
  public Cartesian3DPointLuminanceRgbProxy(double x, double y, double z, byte luminance, Brimeto.Brasatec.DriverProxy.Common.Wrapper.IRGBColorModelProxy rgbColorModel) : this(ScannerNative.new_Cartesian3DPointLuminanceRgbProxy__SWIG_1(x, y, z, luminance, Brimeto.Brasatec.DriverProxy.Common.Wrapper.IRGBColorModelProxy.getCPtr(rgbColorModel)), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
