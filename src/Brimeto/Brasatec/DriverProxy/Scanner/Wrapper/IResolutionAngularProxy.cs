/*
 * Wraps a native angular scan resolution as a subclass of the scan resolution proxy. It reads and
 * writes the interval as spherical angles in radians, and reads the minimum and maximum
 * resolution. Every accessor calls the native layer through the handle lu and then rethrows any
 * pending native error. Dispose deletes the native object only if this wrapper owns it, then lets
 * the base class clear its own handle.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class IResolutionAngularProxy : IScanResolutionProxy {
  private HandleRef lu;

  /// <summary>
  /// The base gets the upcast pointer for the resolution base type, while lu keeps the pointer as
  /// passed.
  /// </summary>
  internal IResolutionAngularProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IResolutionAngularProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    lu = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IResolutionAngularProxy obj) {
    if (obj == null) {
      return new HandleRef(null, IntPtr.Zero);
    }
    return obj.lu;
  }

  ~IResolutionAngularProxy() {
    Dispose();
  }

  /// <summary>
  /// Clearing the shared ownership flag before the delete means the following base Dispose will not
  /// delete the same object again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (lu.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IResolutionAngularProxy(lu);
        }
        lu = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null)
      return false;
    IResolutionAngularProxy tmp = obj as IResolutionAngularProxy;
    if (tmp == null)
      return false;

    return (((long)tmp.lu.Handle) == ((long)lu.Handle));
  }
  public override int GetHashCode() {
    return (int)((long)lu.Handle);
  }

  public virtual Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy getIntervalInRadian() {
    // Each getter wraps the returned pointer in a new proxy marked as owning it, so disposing or
    // finalizing that proxy deletes the native angles it holds.
    Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerNative.IResolutionAngularProxy_getIntervalInRadian(lu), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual void setIntervalInRadian(Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy intervalInRadian) {
    // Only the native pointer of the argument is passed, taken through getCPtr.
    ScannerNative.IResolutionAngularProxy_setIntervalInRadian(lu, Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy.getCPtr(intervalInRadian));
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public virtual Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy getResolutionMin() {
    Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerNative.IResolutionAngularProxy_getResolutionMin(lu), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy getResolutionMax() {
    Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Brasatec.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerNative.IResolutionAngularProxy_getResolutionMax(lu), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
