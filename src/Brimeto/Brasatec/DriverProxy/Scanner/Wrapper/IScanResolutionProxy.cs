/*
 * Wraps a native scan resolution so managed code can query and copy it, forwarding each call to
 * ScannerNative and rethrowing any error left pending by the native side. getResolutionType
 * reports the kind as a ResolutionTypeProxy. The static getResolution* methods return typed
 * wrappers for the angular, preset, spatial, time-based and speed kinds, or null when the native
 * call returns a zero pointer. clone returns a wrapper that owns its native copy, while the typed
 * wrappers are built without ownership.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {
  using System;
  using ScanParameters;

  public class IScanResolutionProxy : IDisposable {
    private System.Runtime.InteropServices.HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal IScanResolutionProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    internal static System.Runtime.InteropServices.HandleRef GetCPtr(IScanResolutionProxy obj) {
      return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IScanResolutionProxy() {
      Dispose();
    }

    /// <summary>
    /// Deletes the native object only when this wrapper owns it; once the handle is zero, further
    /// calls do nothing.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            ScannerNative.delete_IScanResolutionProxy(swigCPtr);
          }
          swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is IScanResolutionProxy) {
        IScanResolutionProxy p = (IScanResolutionProxy)obj;
        // Compares native pointers, so separate wrapper instances around the same native
        // resolution are equal.
        equal = (p.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
      }
      return equal;
    }

    public override int GetHashCode() {
      // Takes the low 32 bits of the pointer, so equal pointers give equal hashes, matching
      // Equals.
      return (int)swigCPtr.Handle.ToInt64();
    }

    public virtual ResolutionTypeProxy getResolutionType() {
      // The value is cast to the enum without a range check, so an unmapped integer yields an
      // unnamed ResolutionTypeProxy value rather than an error.
      int ret = (int)ScannerNative.IScanResolutionProxy_getResolutionType(swigCPtr);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return (ResolutionTypeProxy)ret;
    }

    public virtual IScanResolutionProxy clone() {
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_clone(swigCPtr);
      // The clone is owned by its wrapper, so disposing or finalizing it deletes the native copy;
      // a zero pointer yields null.
      IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, true);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IResolutionAngularProxy getResolutionAngular(IScanResolutionProxy iObj) {
      // A null iObj is accepted because GetCPtr turns it into a zero pointer for the native call.
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_getResolutionAngular(IScanResolutionProxy.GetCPtr(iObj));
      // Built without ownership, so disposing the view does not delete the native object, and a
      // zero result becomes null. The getters below follow the same pattern.
      IResolutionAngularProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionAngularProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IResolutionPresetProxy getResolutionPreset(IScanResolutionProxy iObj) {
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_getResolutionPreset(IScanResolutionProxy.GetCPtr(iObj));
      IResolutionPresetProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionPresetProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IResolutionSpatialProxy getResolutionSpatial(IScanResolutionProxy iObj) {
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_getResolutionSpatial(IScanResolutionProxy.GetCPtr(iObj));
      IResolutionSpatialProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionSpatialProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IResolutionTimeBasedProxy getResolutionTimeBased(IScanResolutionProxy iObj) {
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_getResolutionTimeBased(IScanResolutionProxy.GetCPtr(iObj));
      IResolutionTimeBasedProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionTimeBasedProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

    public static IResolutionSpeedProxy getResolutionSpeed(IScanResolutionProxy iObj) {
      IntPtr cPtr = ScannerNative.IScanResolutionProxy_getResolutionSpeed(IScanResolutionProxy.GetCPtr(iObj));
      IResolutionSpeedProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionSpeedProxy(cPtr, false);
      if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
      return ret;
    }

  }
}
