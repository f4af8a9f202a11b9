namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/**
*@class IResolutionSpatial
*The ScanResolutionCapability::SPATIAL type sets the resolution of the scan collected 
*as a distance resolution. The minimum and maximum allowable distances between scan 
*measurements can be retrieved. The distance will be converted to meters when being set for the device.
*<br><br>
*This code sample gets the spatial class off a capability if the capability is set to spatial. getResolutionMax
*and getResolutionMin gets the minimum and maximum supported allowable resolutions that can be requested.
*set resolution looks to see if the desired resolution falls within those boundaries. Pass in 0.25m to test.
*<br>
*<strong><code>
*foreach(ScanResolutionCapability cap in spAttr->getSupportedResolutionCapabilities())
*{
*  swith(cap.getCapability())
*  {
*        
*   case ScanResolutionCapability.SPATIAL:
*      System.Console.WriteLine("IResolutionSpatial:");
*      IResolutionSpatial p = (IResolutionSpatial)cap.getRequestedResolution();
*
*      double maximum = p.getResolutionMax();
*      double minimum = p.getResolutionMin();
*      System.Console.WriteLine("IResolutionSpatial  " + minimum + " - " + maximum);    
*      p.setIntervalInMeter(0.25);
*      System.Console.WriteLine("Spatial set to: " + spAttr->getResolution("SPATIAL"));
*
*      break;
*
*
*    default:
*      break;
*  }
*}
*</code></strong><br>
*<br>
*See also: IResolutionSpatial
*
*@date November 08, 2016
*/
public class IResolutionSpatialProxy : IScanResolutionProxy {
 private HandleRef swigCPtr2;

  /// <summary>
  /// The base class gets the upcast pointer while this wrapper holds the spatial-typed pointer to
  /// the same native object.
  /// </summary>
  internal IResolutionSpatialProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IResolutionSpatialProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr2 = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, which the native side sees as a null pointer.
  /// </summary>
  internal static HandleRef GetCPtr(IResolutionSpatialProxy obj) {
    return (obj != null) ? obj.swigCPtr2 : new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The finalizer falls back to Dispose, so owned native memory is released even without an
  /// explicit call.
  /// </summary>
  ~IResolutionSpatialProxy() {
    Dispose();
  }

  /// <summary>
  /// Clearing the ownership flag before the delete and zeroing the handle afterwards make repeated
  /// calls harmless: only the first call frees native memory. The base cleanup runs every time.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr2.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IResolutionSpatialProxy(swigCPtr2);
        }
        swigCPtr2 = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Two wrappers are equal when they point to the same native address.
  /// </summary>
  public override bool Equals(object obj) {
  IResolutionSpatialProxy o = obj as IResolutionSpatialProxy;
    if (o == null)
      return false;
    else
      return o.swigCPtr2.Handle.ToInt64() == swigCPtr2.Handle.ToInt64();
  }

  /// <summary>
  /// The hash is derived from the native address, matching Equals.
  /// </summary>
  public override int GetHashCode() {
      return (int)swigCPtr2.Handle.ToInt64();
  }
  
  /**
   * Returns the requested spatial interval in meters.
   *@return double requested spatial interval in meters
   */
  public virtual double getIntervalInMeter() {
    double ret = ScannerNative.IResolutionSpatialProxy_getIntervalInMeter(swigCPtr2);
    // A pending native error is thrown here instead of returning a value the native call may not
    // have set.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Sets the requested spatial scanning interval in meters. Device spatial resolution
   * depend upon its resolution sate (resultion and cap) so, usually, you need set its resolution state
   * up first (setResolution) and get using the next methods getResolutionMin(), getResolutionMax().
   *@param intervalInMeter
   */
  public virtual void setIntervalInMeter(double intervalInMeter) {
    // The valid range reported by getResolutionMin and getResolutionMax depends on the resolution
    // state. Set that state first and read the limits before choosing the interval, for example
    // 0.25 m.
    ScannerNative.IResolutionSpatialProxy_setIntervalInMeter(swigCPtr2, intervalInMeter);
    // A value the device rejects surfaces here as the parked native exception.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  /**
   * Returns the minimum supported spatial interval in meters.
   *@return double minimum supported spatial interval
   */
  public virtual double getResolutionMin() {
    double ret = ScannerNative.IResolutionSpatialProxy_getResolutionMin(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the maximum supported spatial interval in meters.
   *@return double maximum supported spatial interval
   */
  public virtual double getResolutionMax() {
    double ret = ScannerNative.IResolutionSpatialProxy_getResolutionMax(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

}

}
