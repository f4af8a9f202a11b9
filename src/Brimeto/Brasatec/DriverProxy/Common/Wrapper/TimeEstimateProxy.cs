/*
 * Reads a native time estimate's elapsed, remaining and predicted-duration values as doubles.
 * There is no public constructor, so every instance comes from internal code, which passes the
 * pointer and says whether this wrapper owns it.
 */
namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/// <summary>
/// The time part of a native scan estimate, in seconds.
/// </summary>
public class TimeEstimateProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// When cMemoryOwn is false, Dispose only zeroes the handle and leaves the native estimate alone.
  /// </summary>
  internal TimeEstimateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~TimeEstimateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete, so repeated Dispose calls free the estimate at
        // most once.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_TimeEstimateProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public double getTimeElapsed() {
    double ret = ScannerNative.TimeEstimateProxy_getTimeElapsed(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getTimeRemaining() {
    double ret = ScannerNative.TimeEstimateProxy_getTimeRemaining(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public double getPredictedDuration() {
    double ret = ScannerNative.TimeEstimateProxy_getPredictedDuration(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
