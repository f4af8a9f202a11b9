namespace Brimeto.Brasatec.DriverProxy.Common.Wrapper {

using System;
using System.Runtime.InteropServices;
using ScanParameters;

/// <summary>
/// The driver's interface object. The public constructor opens a new device and owns it; the
/// device is closed when this object is disposed.
/// </summary>
public class IBrasatecInterfaceProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IBrasatecInterfaceProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IBrasatecInterfaceProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IBrasatecInterfaceProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_IBrasatecInterfaceProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public IBrasatecInterfaceProxy() : this(ScannerNative.new_IBrasatecInterfaceProxy(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
