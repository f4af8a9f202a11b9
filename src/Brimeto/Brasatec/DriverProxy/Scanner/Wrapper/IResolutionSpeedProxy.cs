namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/**
*@class IResolutionSpeed
*The ScanResolutionCapability::SPEED type can be used to set the scanner's vertical speed and 
*frequency sampling speed.<br><br>
*This code sample shows an example of getting the IResolutionSpeed data from a 
*ScanResolutionCapability object.
*<strong><code>
*      switch(cap.getCapability())
*      {
*        case ScanResolutionCapability.SPEED:
*          p = (IResolutionSpeed)cap.getRequestedResolution();
*          System.Console.WriteLine("IResolutionSpeed:");
*
*          double maximum = p.getVerticalSpeedMax();
*          double minimum = p.getVerticalSpeedMin();
*          double current = p.getVerticalSpeed();
*          System.Console.WriteLine("IResolutionSpeed: VS  " + minimum + " - " + maximum);
*          System.Console.WriteLine("VS  " + current);
*          
*          
*          maximum = p.getFrequencyMax();
*          minimum = p.getFrequencyMin();
*          current = p.getFrequency();
*          System.Console.WriteLine("IResolutionSpeed: FS " + minimum + " - " + maximum);
*          System.Console.WriteLine("FS  " + current);          
*
*          break;
*      }
*</strong></code><
* See also: IResolutionSpeed
*
*@date November 08, 2016
*/
public class IResolutionSpeedProxy : IScanResolutionProxy {
 private HandleRef swigCPtr2;

  /// <summary>
  /// The base class receives the upcast pointer and this class keeps the speed-typed pointer; both
  /// name one native object.
  /// </summary>
  internal IResolutionSpeedProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IResolutionSpeedProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr2 = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, passed on as a native null pointer.
  /// </summary>
  internal static HandleRef GetCPtr(IResolutionSpeedProxy obj) {
    return (obj != null) ? obj.swigCPtr2 : new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The finalizer routes to Dispose, so native memory this wrapper owns is freed even if Dispose
  /// is never called.
  /// </summary>
  ~IResolutionSpeedProxy() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is reset before the native delete, so the object is deleted at most once.
  /// The zeroed handle makes later calls skip straight to the base cleanup.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr2.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IResolutionSpeedProxy(swigCPtr2);
        }
        swigCPtr2 = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Equality compares native addresses, not managed identity.
  /// </summary>
  public override bool Equals(object obj) {
  IResolutionSpeedProxy o = obj as IResolutionSpeedProxy;
    if (o == null)
      return false;
    else
      return o.swigCPtr2.Handle.ToInt64() == swigCPtr2.Handle.ToInt64();
  }

  /// <summary>
  /// The hash is taken from the native address so that it agrees with Equals.
  /// </summary>
  public override int GetHashCode() {
      return (int)swigCPtr2.Handle.ToInt64();
  }

  /**
   * Returns the requested vertical scanning speed in meter per second.
   *@return double vertical scanning speed in meter per second
   */
  public virtual double getVerticalSpeed() {
    double ret = ScannerNative.IResolutionSpeedProxy_getVerticalSpeed(swigCPtr2);
    // Each native call may leave an error pending; it is rethrown before the value is returned.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Sets the requested vertical speed in meters per second.
   *@param speed requested in meters per second
   */
  public virtual void setVerticalSpeed(double speed) {
    // The requested speed is passed through unchanged. Compare it with getVerticalSpeedMin and
    // getVerticalSpeedMax first, for example a range from -0.3 to 0.3 where a negative value is
    // allowed.
    ScannerNative.IResolutionSpeedProxy_setVerticalSpeed(swigCPtr2, speed);
    // A speed the device rejects arrives here as the pending native exception.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  /**
   * Returns the minimum supported vertical scanning speed (typical, -0.3 m/s).<br>
   * Device support fixed range of vertical speed (-0.3 - 0.3) that you cannot change.
   *@return double mimimum supported vertical scanning speed in meters per second
   */
  public virtual double getVerticalSpeedMin() {
    double ret = ScannerNative.IResolutionSpeedProxy_getVerticalSpeedMin(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the maximum supported vertical scanning speed (typical, +0.3 m/s).<br>
   * Device supports fixed range of vertical speed (-0.3 - 0.3) that you cannot change.
   *@return double maximum supported vertical scanning speed in meters per second
   */
  public virtual double getVerticalSpeedMax() {
    double ret = ScannerNative.IResolutionSpeedProxy_getVerticalSpeedMax(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the requested frequency sampling speed in meter per second (e.g., 125 Hz)
   *@return double frequency speed in meters per second
   */
  public virtual double getFrequency() {
    double ret = ScannerNative.IResolutionSpeedProxy_getFrequency(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Sets the requested frequency sampling speed in meters per second (e.g., 125 Hz)
   *@param frequency requested in meters per second
   */
  public virtual void setFrequency(double frequency) {
    // The frequency is passed through unchanged. Check it against getFrequencyMin and
    // getFrequencyMax; when both return 125.0, that is the only value to request.
    ScannerNative.IResolutionSpeedProxy_setFrequency(swigCPtr2, frequency);
    // A frequency the device rejects is raised here from the pending native error.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  /**
   * Returns the minimum supported frequency sampling speed in meters per second (e.g., 125 Hz).<br>
   * Device support fixed range value (125.0 Hz) that you cannot change.
   *@return double minimum frequency speed in meters per second
   */
  public virtual double getFrequencyMin() {
    double ret = ScannerNative.IResolutionSpeedProxy_getFrequencyMin(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the maximum supported frequency sampling speed in meters per second (e.g., 125 Hz).
   *@return double maximum frequency speed  in meters per second
   */
  public virtual double getFrequencyMax() {
    double ret = ScannerNative.IResolutionSpeedProxy_getFrequencyMax(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
