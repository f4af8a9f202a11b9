namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/**
 *@class IResolutionTimeBased
 *The ScanResolutionCapability::TIMED_BASED type can be used to set how
 *long a collection should be made. The maximum and minimum time can
 *also be retrieved.<br><br>
 *This code sample takes data from the ScanResolutionCapability object
 *when it is of IResolutionTimeBased type.
 *<strong><code>
 *  switch(cap.getCapability())
 *  {
 *      case ScanResolutionCapability.TIME_BASED:
 *      System.Console.WriteLine("IReolutionTimeBased:");
 *      IResolutionTimeBased p = (IResolutionTimeBased)cap.getRequestedResolution();
 *      System.Console.WriteLine("IReolutionTimeBased: timeLimit:  " + p.getTimeLimit()); 
 *      System.Console.WriteLine("IReolutionTimeBased: timeLimit Min:  " + p.getTimeLimitMin());
 *      System.Console.WriteLine("IReolutionTimeBased: timeLimit Max:  " + p.getTimeLimitMax()); 
 *      p.setTimeLimit(p.getTimeLimitMin());
 *      System.Console.WriteLine("IReolutionTimeBased: get timebased:  " + spAttr->getResolution("TIME-BASED")); 
 *      break;
 *  }
 *</strong></code><br>
*See also: IResolutionTimeBased
*
*@date November 08, 2016
*/
public class IResolutionTimeBasedProxy : IScanResolutionProxy {
	private HandleRef swigCPtr2;

	/// <summary>
	/// The base class is built on the upcast pointer, while this wrapper keeps the time-based
	/// pointer to the same native object.
	/// </summary>
	internal IResolutionTimeBasedProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IResolutionTimeBasedProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr2 = new HandleRef(this, cPtr);
	}

	/// <summary>
	/// A null wrapper gives a zero handle, seen natively as a null pointer.
	/// </summary>
	internal static HandleRef GetCPtr(IResolutionTimeBasedProxy obj) {
		return (obj != null) ? obj.swigCPtr2 : new HandleRef(null, IntPtr.Zero);
	}

	/// <summary>
	/// The finalizer delegates to Dispose, so owned native memory is released without an explicit
	/// call.
	/// </summary>
	~IResolutionTimeBasedProxy() {
		Dispose();
	}

	/// <summary>
	/// The ownership flag is cleared before the native delete and the handle is zeroed after it, so
	/// only the first call frees memory. The base cleanup still runs on every call.
	/// </summary>
	public override void Dispose() {
		lock(this) {
			if(swigCPtr2.Handle != IntPtr.Zero) {
				if (swigCMemOwn) {
					swigCMemOwn = false;
					ScannerNative.delete_IResolutionTimeBasedProxy(swigCPtr2);
				}
				swigCPtr2 = new HandleRef(null, IntPtr.Zero);
			}
			GC.SuppressFinalize(this);
			base.Dispose();
		}
	}

	/// <summary>
	/// Wrappers are equal when they share one native address.
	/// </summary>
	public override bool Equals(object obj) {
	IResolutionTimeBasedProxy o = obj as IResolutionTimeBasedProxy;
		if (o == null)
			return false;
		else
			return o.swigCPtr2.Handle.ToInt64() == swigCPtr2.Handle.ToInt64();
	}

	/// <summary>
	/// The hash uses the native address, consistent with Equals.
	/// </summary>
	public override int GetHashCode() {
		return (int)swigCPtr2.Handle.ToInt64();
	}

  /**
   * Returns the requested scanning time in seconds.
   *@return int time limit in seconds
   */
  public virtual int getTimeLimit() {
    // Time limits are whole seconds.
    int ret = ScannerNative.IResolutionTimeBasedProxy_getTimeLimit(swigCPtr2);
    // Native errors are parked and must be rethrown before the value is trusted.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Sets the desired time based scanning limit.
   *@param timeLimit
   */
  public virtual void setTimeLimit(int timeLimit) {
    // The limit is passed through unchanged. Read getTimeLimitMin and getTimeLimitMax first;
    // requesting the minimum is always within range.
    ScannerNative.IResolutionTimeBasedProxy_setTimeLimit(swigCPtr2, timeLimit);
    // A limit the device rejects surfaces here as the pending native exception.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  /**
   * Returns the minimum supported TimeLimit;
   *@return int minimum time in seconds supported by device
   */
  public virtual int getTimeLimitMin() {
    int ret = ScannerNative.IResolutionTimeBasedProxy_getTimeLimitMin(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the maximum supported scanning time in seconds.
   *@return int maximimum time allowed for a scan collection
   */
  public virtual int getTimeLimitMax() {
    int ret = ScannerNative.IResolutionTimeBasedProxy_getTimeLimitMax(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
