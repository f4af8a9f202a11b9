/*
 * Wraps a native scan-state update object behind a handle, creating it from a scan state, reading
 * that state back through native calls, and freeing it on dispose or finalization only when this
 * wrapper owns it.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

public class ScanStateUpdateProxy : IDisposable {
  private HandleRef my;
  protected bool swigCMemOwn;

  internal ScanStateUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    my = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ScanStateUpdateProxy obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.my;
  }

  ~ScanStateUpdateProxy() {  
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(my.Handle != IntPtr.Zero) {
        // Clearing ownership before deleting and zeroing the handle afterward make later Dispose
        // or finalizer calls skip the native delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_ScanStateUpdateProxy(my);
        }
        my = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equality = false;
    if (obj is ScanStateUpdateProxy) {
      equality = (((ScanStateUpdateProxy)obj).my.Handle == my.Handle);
    } 
    return equality;
  }
  
  public override int GetHashCode() {
    // Truncates the pointer to int; equal handles give equal hashes, matching Equals.
    return (int)my.Handle.ToInt64();
  }
  public ScanStateUpdateProxy(ScanStateProxy scanSate) : this(ScannerNative.new_ScanStateUpdateProxy((int)scanSate), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

  public ScanStateProxy getScanState() {
    // The state crosses the native boundary as an int and is cast back to the enum.
    int ret = ScannerNative.ScanStateUpdateProxy_getScanState(my);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (ScanStateProxy)ret;
  }

}

}
