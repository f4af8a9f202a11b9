/*
 * FrameTypeProxy numbers the native frame kinds. IFrameProxy holds a native frame pointer with an
 * ownership flag: an owned frame is deleted on Dispose or finalization, and clone always hands
 * back a new owned copy.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public enum FrameTypeProxy
{
    /// <summary>
    /// Set to 0 explicitly, so FrameType_Project follows as 1.
    /// </summary>
    FrameType_Scanner = 0,
    FrameType_Project
}

/// <summary>
/// A native coordinate frame; equality follows the native object.
/// </summary>
public class IFrameProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IFrameProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IFrameProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IFrameProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete, so a second Dispose call, or the finalizer, skips
        // the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IFrameProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    // Compares native addresses. Two wrappers of one native frame are equal, while a clone is a
    // separate native object and is not. Two disposed wrappers both hold zero and so compare
    // equal.
    return (obj is IFrameProxy) && (swigCPtr.Handle == ((IFrameProxy)obj).swigCPtr.Handle);
  }

  public override int GetHashCode() {
    // Truncates the 64-bit address to an int. Equal handles still give equal codes, which keeps
    // this consistent with Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The copy is owned by the returned wrapper and freed with it.
  /// </summary>
  public virtual IFrameProxy clone() {
    IntPtr cPtr = ScannerNative.IFrameProxy_clone(swigCPtr);
    // A zero pointer from the native clone gives null instead of a wrapper.
    IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new IFrameProxy(cPtr, true);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
