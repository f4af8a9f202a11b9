/*
 * Presents a native vector of resolution values as a read-only IEnumerable of ResolutionTypeProxy.
 * Every read goes through size or getitem, which call ScannerNative and throw any exception the
 * native call left pending. The enumerator is a separate object that holds a reference to the
 * vector, an index starting at -1 and the last element it fetched. The wrapper frees the native
 * vector in Dispose, which runs directly or from the finalizer, and only if the wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ScanParameters;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

public class ResolutionTypeVector : IEnumerable<ResolutionTypeProxy> {
  private HandleRef swigCPtr;
  /// <summary>
  /// Set from the constructor argument: true for vectors this wrapper created, false for ones
  /// borrowed from native code.
  /// </summary>
  protected bool swigCMemOwn;

  internal ResolutionTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // The wrapper is passed as the HandleRef wrapper object so the GC keeps it alive while native
    // code uses the pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ResolutionTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

#pragma warning disable 0111, 1591

  public ResolutionTypeProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      // The uint from native code is narrowed to int here.
      return (int)size();
    }
  }

  IEnumerator<ResolutionTypeProxy> System.Collections.Generic.IEnumerable<ResolutionTypeProxy>.GetEnumerator() {
    return new ResolutionTypeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new ResolutionTypeVectorEnumerator(this);
  }

  /// <summary>
  /// The public strongly typed GetEnumerator is what foreach binds to; the two explicit interface
  /// versions return the same enumerator type.
  /// </summary>
  public ResolutionTypeVectorEnumerator GetEnumerator() {
    return new ResolutionTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1034:NestedTypesShouldNotBeVisible")]
  public sealed class ResolutionTypeVectorEnumerator : System.Collections.Generic.IEnumerator<ResolutionTypeProxy>, System.Collections.IEnumerator {
    private ResolutionTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public ResolutionTypeVectorEnumerator(ResolutionTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public ResolutionTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        // This check re-reads Count, so Current also makes a native size call.
        if (currentIndex > collectionRef.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        return (ResolutionTypeProxy)currentObject;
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
      // For a vector of 3, MoveNext succeeds for indices 0, 1 and 2. The fourth call sees 3 < 3
      // and returns false without advancing.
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
      currentIndex = -1;
      // Disposing the enumerator just rewinds it; the native vector stays alive.
      currentObject = null;
    }
  }

#pragma warning restore 0111, 1591

  ~ResolutionTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking on the instance serializes an explicit Dispose with the finalizer's call.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerNative.delete_ResolutionTypeVector(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // Without this the finalizer would run Dispose again later, though that call would find a
      // zero handle.
      GC.SuppressFinalize(this);
    }
  }

  public uint size() {
    uint ret = ScannerNative.ResolutionTypeVector_size(swigCPtr);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public ResolutionTypeProxy getitem(int index) {
    // The element comes back from native code as an int and is cast to the enum as-is.
    int ret = ScannerNative.ResolutionTypeVector_getitem(swigCPtr, index);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return (ResolutionTypeProxy)ret;
  }

  public ResolutionTypeVector() : this(ScannerNative.new_ResolutionTypeVector(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
