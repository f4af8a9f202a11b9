/*
 * Exposes a native vector of point format values as a read-only .NET collection that can be
 * indexed and enumerated. The wrapper holds a handle to the native vector and a flag saying
 * whether it owns that vector. The indexer, Count and the nested enumerator all go through size
 * and getitem. Each of those calls ScannerNative and rethrows any exception the native side left
 * pending. The native vector is freed only in Dispose, which runs explicitly or from the
 * finalizer, and only when the wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class PointFormatTypeVector : IEnumerable<PointFormatTypeProxy> {
  /// <summary>
  /// Native vector address. HandleRef keeps this wrapper reachable while a native call is using the
  /// address. Dispose replaces it with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native vector; when false, some other owner frees it.
  /// </summary>
  protected bool swigCMemOwn;

  internal PointFormatTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(PointFormatTypeVector obj) {
    // A null wrapper maps to a zero handle, so callers can pass null straight through to native
    // code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

#pragma warning disable 0111, 1591

  public PointFormatTypeProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      // size returns a uint; this cast to int is the bound the enumerator compares against.
      return (int)size();
    }
  }

  IEnumerator<PointFormatTypeProxy> System.Collections.Generic.IEnumerable<PointFormatTypeProxy>.GetEnumerator() {
    return new PointFormatTypeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new PointFormatTypeVectorEnumerator(this);
  }

  public PointFormatTypeVectorEnumerator GetEnumerator() {
    return new PointFormatTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1034:NestedTypesShouldNotBeVisible")]
  public sealed class PointFormatTypeVectorEnumerator : System.Collections.Generic.IEnumerator<PointFormatTypeProxy>, System.Collections.IEnumerator {
    private PointFormatTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public PointFormatTypeVectorEnumerator(PointFormatTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public PointFormatTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        if (currentIndex > collectionRef.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        return (PointFormatTypeProxy)currentObject;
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
      // Count is read again on every step, so the bound follows the current native size. With
      // Count 2, successive calls move currentIndex from -1 to 0 to 1 and return true; the third
      // call returns false and leaves the index at 1.
      bool moveOkay = (currentIndex+1 < size) ? true : false;
      if (moveOkay) {
        currentIndex++;
        // The element is fetched once here and cached, so Current returns it without calling
        // getitem again.
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

#pragma warning restore 0111, 1591

  ~PointFormatTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // The flag is cleared before the delete, so a second Dispose or the later finalizer cannot
      // delete the same native vector twice.
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerNative.delete_PointFormatTypeVector(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public uint size() {
    uint ret = ScannerNative.PointFormatTypeVector_size(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public PointFormatTypeProxy getitem(int index) {
    // The native side returns the element as an int, which is cast to the enum with no managed
    // range check.
    int ret = ScannerNative.PointFormatTypeVector_getitem(swigCPtr, index);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (PointFormatTypeProxy)ret;
  }

  public PointFormatTypeVector() : this(ScannerNative.new_PointFormatTypeVector(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
