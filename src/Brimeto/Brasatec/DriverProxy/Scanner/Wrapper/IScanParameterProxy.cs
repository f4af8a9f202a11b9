/*
 * Wraps a native scan-parameter object. Callers can get and set its resolution, frame, point
 * format and scan file path, list the supported resolution, frame and point-format types, create a
 * resolution or frame from one of those types, read defaults and request an estimate. Every call
 * passes the stored native pointer, then rethrows any pending native exception. Ownership depends
 * on the result: resolution and frame wrappers are never owning, even newly created ones. Type
 * vectors and the estimate are wrapped as owners.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class IScanParameterProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IScanParameterProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IScanParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Only an owning wrapper deletes the native object; a non-owning one just drops its pointer.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IScanParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public override bool Equals(object obj) {
        bool cmp = false;
        IScanParameterProxy proxy = obj as IScanParameterProxy;
        if (proxy != null)
            cmp = (swigCPtr.Handle == (proxy).swigCPtr.Handle); 

        return cmp;
    }

    public override int GetHashCode() {
        return (int)((IntPtr) swigCPtr.Handle).ToInt64();
    }

  public virtual IScanResolutionProxy getResolution() {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_getResolution(swigCPtr);
    // A zero native pointer becomes null rather than a wrapper around zero. The wrapper is
    // non-owning, so disposing it leaves the native resolution alone.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual void setResolution(IScanResolutionProxy resolution) {
    // Only the native pointer crosses over; the caller's wrapper is unchanged and still usable.
    ScannerNative.IScanParameterProxy_setResolution(swigCPtr, IScanResolutionProxy.GetCPtr(resolution));
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public virtual IFrameProxy getFrame() {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_getFrame(swigCPtr);
    IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new IFrameProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual void setFrame(IFrameProxy frame) {
    // A null frame is passed as a zero pointer, because getCPtr maps null to zero.
    ScannerNative.IScanParameterProxy_setFrame(swigCPtr, IFrameProxy.getCPtr(frame));
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public virtual PointFormatTypeProxy getPointFormatType() {
    // The native int is cast without checking, so an int outside the enum's declared members still
    // becomes a PointFormatTypeProxy value.
    PointFormatTypeProxy ret = (PointFormatTypeProxy)ScannerNative.IScanParameterProxy_getPointFormatType(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual void setPointFormatType(PointFormatTypeProxy pointFormatType) {
    // The enum crosses to native code as its underlying int.
    ScannerNative.IScanParameterProxy_setPointFormatType(swigCPtr, (int)pointFormatType);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public virtual string getScanFilePath() {
    string ret = ScannerNative.IScanParameterProxy_getScanFilePath(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual void setScanFilePath(string scanFilePath) {
    ScannerNative.IScanParameterProxy_setScanFilePath(swigCPtr, scanFilePath);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public virtual ResolutionTypeVector listAllScanResolutionTypes() {
    // The vector is wrapped with ownership on, unlike the resolution and frame results.
    ResolutionTypeVector ret = new ResolutionTypeVector(ScannerNative.IScanParameterProxy_listAllScanResolutionTypes(swigCPtr), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual IScanResolutionProxy createScanResolution(ResolutionTypeProxy resolutionType) {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_createScanResolution(swigCPtr, (int)resolutionType);
    // The created resolution is wrapped without ownership, the same way getResolution wraps it.
    // Callers can pass it to setResolution.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual FrameTypeVectorScanner listAllFrameTypes() {
    FrameTypeVectorScanner ret = new FrameTypeVectorScanner(ScannerNative.IScanParameterProxy_listAllFrameTypes(swigCPtr), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual IFrameProxy createScanFrame(FrameTypeProxy scanFrameType) {
    // As with createScanResolution, a zero pointer yields null and the frame wrapper is
    // non-owning.
    IntPtr cPtr = ScannerNative.IScanParameterProxy_createScanFrame(swigCPtr, (int)scanFrameType);
    IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new IFrameProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual PointFormatTypeVector listAllPointFormatTypes() {
    PointFormatTypeVector ret = new PointFormatTypeVector(ScannerNative.IScanParameterProxy_listAllPointFormatTypes(swigCPtr), true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual IScanEstimateProxy estimateScan() {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_estimateScan(swigCPtr);
    // This is the only wrapper here created with ownership on, so disposing the estimate deletes
    // its native object.
    IScanEstimateProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanEstimateProxy(cPtr, true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual IScanResolutionProxy getDefaultResolution() {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_getDefaultResolution(swigCPtr);
    // The default is returned as a separate non-owning wrapper, and null when native code returns
    // no default.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public virtual IFrameProxy getDefaultFrame() {
    IntPtr cPtr = ScannerNative.IScanParameterProxy_getDefaultFrame(swigCPtr);
    IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new IFrameProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
