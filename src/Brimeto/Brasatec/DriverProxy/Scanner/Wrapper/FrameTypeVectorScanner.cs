/*
 * Presents a native vector of frame types as a read-only managed collection with an indexer, Count
 * and foreach support. Every read goes straight to the native side through size and getitem, and
 * each native call is followed by a check that rethrows any pending native error. The nested
 * enumerator walks indices from zero and fetches each element as it advances. Disposing the vector
 * deletes the native storage only when this wrapper owns it.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ScanParameters;

public class FrameTypeVectorScanner : global::System.Collections.Generic.IEnumerable<Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy>
 {
  private HandleRef ls;
  /// <summary>
  /// True when this wrapper must delete the native vector; cleared on the first Dispose.
  /// </summary>
  protected bool swigCMemOwn;

  internal FrameTypeVectorScanner(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    ls = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(FrameTypeVectorScanner obj) {
    if (obj == null) {
      return new HandleRef(null, IntPtr.Zero);
    }
    return obj.ls;
  }

  ~FrameTypeVectorScanner() {
    Dispose();
  }

  /// <summary>
  /// The lock keeps an explicit Dispose and the finalizer from running the delete concurrently, and
  /// the zeroed handle makes later calls do nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (ls.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerNative.delete_FrameTypeVectorScanner(ls);
        }
        ls = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy this[int index] {
     get {
       return getitem(index);
     } 
  }

  /// <summary>
  /// Reads the native size on every access. A size above int.MaxValue would come out negative under
  /// the default unchecked conversion.
  /// </summary>
  public int Count {
    get {
        return (int)size();
     } 
  } 

  global::System.Collections.Generic.IEnumerator<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy> global::System.Collections.Generic.IEnumerable<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy>.GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  public FrameTypeVectorScannerEnumerator GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  /// <summary>
  /// Holds the collection and a cursor that starts at -1, before the first element.
  /// </summary>
  public sealed class FrameTypeVectorScannerEnumerator :  global::System.Collections.IEnumerator
    , global::System.Collections.Generic.IEnumerator<global::Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy>
  {
    private FrameTypeVectorScanner collectionRef;
    private int currentIndex;
    private object currentObject;

    public FrameTypeVectorScannerEnumerator(FrameTypeVectorScanner collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // Count is read again here. After MoveNext returns false the index stays on the last
        // element, so this error fires only if the collection has shrunk below the cursor.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Size is re-read on each step, so a vector that grows or shrinks during enumeration changes
    /// where it stops. For a two-element vector the cursor moves -1, 0, 1, and the third call
    /// returns false.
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
    /// Only resets the cursor; the vector itself stays alive.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  public uint size() {
    uint ret = ScannerNative.FrameTypeVectorScanner_size(ls);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  public Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy getitem(int index) {
    // No range check happens here; the index goes straight to the native call, and any native
    // error is rethrown afterwards.
    Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy ret = (Brimeto.Brasatec.DriverProxy.Common.Wrapper.FrameTypeProxy)ScannerNative.FrameTypeVectorScanner_getitem(ls, index);
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates an empty native vector that this wrapper owns.
  /// </summary>
  public FrameTypeVectorScanner() : this(ScannerNative.new_FrameTypeVectorScanner(), true) {
    if (ScannerNative.NativePendingException.Pending) throw ScannerNative.NativePendingException.Retrieve();
  }

}

}
