namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/**
*@class IResolutionPreset
*The ScanResolutionCapability::PRESET type can be used to set specific scan 
*settings used by the device.
*The preset types supported by the device and currently requested can be retrieved. 
*<br><br>
*This code sample shows an example of listing the supported preset types 
*of a device and then displaying the current preset type.
*<br><br>
*<strong><code>
* foreach(ScanResolutionCapability cap in spAttr->getSupportedResolutionCapabilities())
*  {
*      switch(cap.getCapability())
*      {
*          case ScanResolutionCapability.PRESET:
*              System.Console.WriteLine("IResolutionPreset:");
*
*              IResolutionPreset p = (IResolutionPreset)cap.getRequestedResolution();
*              System.Console.Write("Supported Preset Types: ");
*
*              foreach(PresetType pt in p.listSupportedPresetTypes())
*              {
*                  System.Console.WriteLine(pt.ToString());
*              }
*              System.Console.WriteLine("Reqested Preset type:  " + p.getPresetType());
*              break;
*          default:
*              break;
*      }
*  }
*</code></strong><br>
*<br>
* See also: IResolutionPreset
*
*@date November 08, 2016
*/
public class IResolutionPresetProxy : IScanResolutionProxy {
  private HandleRef swigCPtr2;

  /// <summary>
  /// The base class keeps the upcast pointer and this class keeps the pointer to the derived type;
  /// both refer to the same native object.
  /// </summary>
  internal IResolutionPresetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerNative.IResolutionPresetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr2 = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so the native side receives a null pointer instead of
  /// this method throwing.
  /// </summary>
  internal static HandleRef GetCPtr(IResolutionPresetProxy obj) {
    return (obj != null) ? obj.swigCPtr2 : new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The finalizer runs the same cleanup, so a wrapper that is never disposed still frees native
  /// memory it owns.
  /// </summary>
  ~IResolutionPresetProxy() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the native delete, so a second call never deletes twice.
  /// The handle is then zeroed, so later calls skip this block and only run the base cleanup.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr2.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IResolutionPresetProxy(swigCPtr2);
        }
        swigCPtr2 = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Equality is by native address, so two wrappers over the same native object compare equal.
  /// </summary>
  public override bool Equals(object obj) {
  IResolutionPresetProxy o = obj as IResolutionPresetProxy;
    if (o == null)
      return false;
    else
      return o.swigCPtr2.Handle.ToInt64() == swigCPtr2.Handle.ToInt64();
  }

  /// <summary>
  /// The hash comes from the same address as Equals, so equal wrappers hash alike.
  /// </summary>
  public override int GetHashCode() {
      return (int)swigCPtr2.Handle.ToInt64();
  }

  /**
   * All available presets are listed and returned.
   *@return PresetTypeVector object containing all preset types available
   for the scanner
   */
  public virtual PresetTypeVector listSupportedPresetTypes() {
    // Passing true makes the returned vector own the native list and free it when disposed.
    PresetTypeVector ret = new PresetTypeVector(ScannerNative.IResolutionPresetProxy_listSupportedPresetTypes(swigCPtr2), true);
    // Native errors are parked rather than thrown across the boundary; each call must check and
    // rethrow them before using the result.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /**
   * Returns the PresetType that has been requested.
   *@return PresetType currently requested
   */
  public virtual PresetTypeProxy getPresetType() {
    // The native int is cast straight to the enum and is not checked against its defined members.
    int ret = ScannerNative.IResolutionPresetProxy_getPresetType(swigCPtr2);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (PresetTypeProxy)ret;
  }

  /**
   * Sets the PresetType being requested.
   *@param presetType:
   */
  public virtual void setPresetType(PresetTypeProxy presetType) {
    ScannerNative.IResolutionPresetProxy_setPresetType(swigCPtr2, (int)presetType);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
