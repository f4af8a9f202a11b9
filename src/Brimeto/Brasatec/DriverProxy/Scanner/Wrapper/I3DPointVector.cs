/*
 * Exposes a native vector of 3D point objects as a read-only managed collection with an indexer,
 * Count and an enumerator. Size and elements are fetched from the native vector on demand, and
 * each native call is followed by a check that rethrows a pending native error. The enumerator
 * advances by index and fetches each element as it moves. Each element comes back as a fresh
 * wrapper that does not own the point it wraps.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ScanParameters;

public class I3DPointVector : global::System.Collections.Generic.IEnumerable<Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy>
 {
  private HandleRef lt;
  /// <summary>
  /// True when this wrapper must delete the native vector; cleared on the first Dispose.
  /// </summary>
  protected bool swigCMemOwn;

  internal I3DPointVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    lt = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(I3DPointVector obj) {
    if (obj == null) {
      return new HandleRef(null, IntPtr.Zero);
    }
    return obj.lt;
  }

  ~I3DPointVector() {
    Dispose();
  }

  /// <summary>
  /// The lock serialises Dispose with the finalizer, and clearing the flag and handle makes
  /// repeated calls skip the delete.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (lt.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_I3DPointVector(lt);
        }
        lt = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy this[int index] {
     get {
       return getitem(index);
     } 
  }

  public int Count {
    get {
        // The native size is unsigned; a value above int.MaxValue would become negative under the
        // default unchecked cast.
        return (int)size();
     } 
  } 

  global::System.Collections.Generic.IEnumerator<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy> global::System.Collections.Generic.IEnumerable<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy>.GetEnumerator() {
    return new I3DPointVectorEnumerator(this);
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return new I3DPointVectorEnumerator(this);
  }

  public I3DPointVectorEnumerator GetEnumerator() {
    return new I3DPointVectorEnumerator(this);
  }

  /// <summary>
  /// Cursor-based enumerator that keeps a reference to the vector, so the vector stays reachable
  /// while an enumeration is in progress.
  /// </summary>
  public sealed class I3DPointVectorEnumerator :  global::System.Collections.IEnumerator
    , global::System.Collections.Generic.IEnumerator<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy>
  {
    private I3DPointVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public I3DPointVectorEnumerator(I3DPointVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // After a failed MoveNext the cursor stays on the last index, so this throws only when the
        // vector has shrunk since that step.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Count is fetched anew each call. For three elements the cursor goes from -1 through 0, 1 and
    /// 2, and the fourth call returns false without moving.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex+1 < size);
      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    /// <summary>
    /// Resets the cursor only; the vector is left untouched.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  public uint size() {
    uint ret = ScannerNative.I3DPointVector_size(lt);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy getitem(int index) {
    IntPtr cPtr = ScannerNative.I3DPointVector_getitem(lt, index);
    // A zero pointer becomes null. Otherwise a new proxy is built with ownership false, so
    // disposing it never deletes the native point.
    Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Brasatec.DriverProxy.Common.Wrapper.I3DPointProxy(cPtr, false);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Allocates an empty native vector owned by this wrapper.
  /// </summary>
  public I3DPointVector() : this(ScannerNative.new_I3DPointVector(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
