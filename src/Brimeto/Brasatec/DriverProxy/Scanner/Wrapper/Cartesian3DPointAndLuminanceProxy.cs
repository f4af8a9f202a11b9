/*
 * Wraps a native point that holds three coordinates and a luminance byte as a managed subclass of
 * the common Cartesian point proxy. An instance either adopts an existing native pointer or asks
 * the native layer to create one. Dispose deletes the native object at most once, then hands off
 * to the base class.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class Cartesian3DPointAndLuminanceProxy : Brimeto.Brasatec.DriverProxy.Common.Wrapper.Cartesian3DPointProxy {
  private HandleRef lq;

  /// <summary>
  /// The base receives the upcast pointer for its own part of the object, while lq keeps the
  /// pointer as given; cMemoryOwn decides whether Dispose deletes it.
  /// </summary>
  internal Cartesian3DPointAndLuminanceProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.Cartesian3DPointAndLuminanceProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    lq = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(Cartesian3DPointAndLuminanceProxy obj) {
    if (obj == null) {
      return new HandleRef(null, IntPtr.Zero);
    }
    return obj.lq;
  }

  ~Cartesian3DPointAndLuminanceProxy() {
    ((Brimeto.Brasatec.DriverProxy.Common.Wrapper.I2DPointProxy)this).Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Ownership is cleared before the delete and the handle is zeroed, so a second call, from
      // user code or the finalizer, skips the delete.
      if (lq.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_Cartesian3DPointAndLuminanceProxy(lq);
        }
        lq = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null)
      return false;
    Cartesian3DPointAndLuminanceProxy tmp = obj as Cartesian3DPointAndLuminanceProxy;
    if (tmp == null)
      return false;

    // Equality is native identity: two proxies are equal only when they wrap the same native
    // address.
    return (((long)tmp.lq.Handle) == ((long)lq.Handle));
  }
  public override int GetHashCode() {
    // Only the low 32 bits of the address are kept, so different objects can share a hash.
    return (int)((long)lq.Handle);
  }


  public Cartesian3DPointAndLuminanceProxy(double x, double y, double z, byte luminance) : this(ScannerNative.new_Cartesian3DPointAndLuminanceProxy__SWIG_0(x, y, z, luminance), true) {
    // An error raised inside the native constructor is held as pending and rethrown here as a
    // managed exception.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
