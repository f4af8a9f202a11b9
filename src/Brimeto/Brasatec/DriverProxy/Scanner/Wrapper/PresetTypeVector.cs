/*
 * Wraps a native vector of preset values as an enumerable .NET collection of PresetTypeProxy. The
 * indexer and Count call getitem and size, and each of these queries ScannerNative and then
 * rethrows any pending native exception. The nested enumerator walks indices from -1 upward and
 * asks for the live Count on every step. The native memory is released only by Dispose, and only
 * if this wrapper was created as its owner.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class PresetTypeVector : IEnumerable<PresetTypeProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PresetTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties the raw pointer to this object so the wrapper is not collected during a
    // native call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(PresetTypeVector obj) {
    // Null becomes a zero handle rather than a NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

#pragma warning disable 0111, 1591

  public PresetTypeProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  IEnumerator<PresetTypeProxy> System.Collections.Generic.IEnumerable<PresetTypeProxy>.GetEnumerator() {
    return new PresetTypeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new PresetTypeVectorEnumerator(this);
  }

  public PresetTypeVectorEnumerator GetEnumerator() {
    return new PresetTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1034:NestedTypesShouldNotBeVisible")]
  public sealed class PresetTypeVectorEnumerator : System.Collections.Generic.IEnumerator<PresetTypeProxy>, System.Collections.IEnumerator {
    private PresetTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public PresetTypeVectorEnumerator(PresetTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public PresetTypeProxy Current {
      get {
        // On an empty vector the first MoveNext finds 0 < 0 false and leaves the index at -1, so
        // reading Current here throws "not started".
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        // After MoveNext returns false the index stays on the last element, so Current still
        // returns that element. "Finished" is thrown only if the native size has dropped below
        // index + 1.
        if (currentIndex > collectionRef.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        return (PresetTypeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // The comparison is with the size read just now, not a size captured when the enumerator was
      // created.
      bool moveOkay = (currentIndex+1 < size) ? true : false;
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

    public void Dispose() {
      // Only the cursor is reset; the vector is left untouched and not disposed.
      currentIndex = -1;
      currentObject = null;
    }
  }

#pragma warning restore 0111, 1591

  ~PresetTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Nothing is deleted for a zero handle or an unowned vector, but the handle is still cleared
      // below.
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerNative.delete_PresetTypeVector(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // The native memory is already released here, so the finalizer is cancelled.
      GC.SuppressFinalize(this);
    }
  }

  public uint size() {
    uint ret = ScannerNative.PresetTypeVector_size(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public PresetTypeProxy getitem(int index) {
    int ret = ScannerNative.PresetTypeVector_getitem(swigCPtr, index);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (PresetTypeProxy)ret;
  }

  public PresetTypeVector() : this(ScannerNative.new_PresetTypeVector(), true) {
    // The constructor chain has already built an owned native vector; a failure reported by native
    // code surfaces here as an exception.
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
