/*
 * Declares the P/Invoke entry points into the native scanner library and turns driver errors into
 * managed exceptions. The static constructor registers OnError with the driver, and OnError stores
 * an exception for each reported error in a per-thread slot of NativePendingException. Native
 * objects leave the library as raw IntPtr results and come back in as HandleRef arguments. Each
 * new_ entry has a delete_ counterpart taking a HandleRef. Enum values cross as int, and
 * collections cross as native vectors read by size and index.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;

namespace ScanParameters
{
  /// <summary>
  /// The entry points of the native scanner driver, one per proxy member. The driver reports an
  /// error through the callback registered here; the proxies then throw it as a pending exception.
  /// </summary>
  internal static class ScannerNative
  {
    /// <summary>
    /// Library name used by every DllImport here and resolved through the runtime's native library
    /// probing. No declaration sets CharSet or CallingConvention, so strings use the default ANSI
    /// marshaling and calls use the platform default convention.
    /// </summary>
    private const string Lib = "BrimetoBrasatecScanner";

    /// <summary>
    /// Signature the driver calls back with: kind selects the exception type in OnError, and
    /// message becomes the exception's text. The delegate type has no UnmanagedFunctionPointer
    /// attribute, so it also uses the default calling convention.
    /// </summary>
    private delegate void ErrorCallback(int kind, string message);

    // Kept in a static field, so the driver can call it for the whole process lifetime.
    private static readonly ErrorCallback errorCallback = OnError;

    /// <summary>
    /// Runs once, before any static member of this class is first used, so the callback is
    /// registered before the first driver call that could report an error. It passes the long-lived
    /// field, not a fresh delegate.
    /// </summary>
    static ScannerNative()
    {
      RegisterErrorCallback(errorCallback);
    }

    /// <summary>
    /// The kinds follow the driver: 0 a value out of range, 1 an argument the device does not take,
    /// 2 a command that does not fit the scan state.
    /// </summary>
    private static void OnError(int kind, string message)
    {
      // Any kind other than 0 or 1, negative values included, falls to default and becomes an
      // InvalidOperationException, so every report still leaves a pending error.
      switch (kind)
      {
        case 0:
          // Uses the two-argument constructor because the one-string constructor of
          // ArgumentOutOfRangeException takes a parameter name. With null as the parameter name,
          // message becomes the exception's Message.
          NativePendingException.Set(new ArgumentOutOfRangeException(null, message));
          break;
        case 1:
          NativePendingException.Set(new ArgumentException(message));
          break;
        default:
          NativePendingException.Set(new InvalidOperationException(message));
          break;
      }
    }

    /// <summary>
    /// The error the driver raised in the last call on this thread, until it is retrieved.
    /// </summary>
    internal static class NativePendingException
    {
      /// <summary>
      /// ThreadStatic gives each thread its own slot, written by whichever thread the driver
      /// invokes OnError on. The field has no initializer because a ThreadStatic initializer would
      /// run on only one thread; null is the default on every thread.
      /// </summary>
      [ThreadStatic]
      private static Exception pending;

      public static bool Pending
      {
        // True from Set until Retrieve on the same thread.
        get { return pending != null; }
      }

      internal static void Set(Exception e)
      {
        // Overwrites any unretrieved error, so if the driver reports twice before a Retrieve, only
        // the last report survives.
        pending = e;
      }

      public static Exception Retrieve()
      {
        // Reading and clearing together hands each error out once. A second Retrieve, or a
        // Retrieve on a thread with nothing pending, returns null.
        var e = pending;
        pending = null;
        return e;
      }
    }

    /// <summary>
    /// Private, so registration happens only through the static constructor.
    /// </summary>
    [DllImport(Lib)] private static extern void RegisterErrorCallback(ErrorCallback callback);

    // Common
    [DllImport(Lib)] public static extern IntPtr new_IBrasatecInterfaceProxy();
    /// <summary>
    /// HandleRef pairs the native pointer with its managed wrapper, and the marshaler keeps that
    /// wrapper from being collected until the call returns. This holds for this delete_ and for
    /// every other entry taking a HandleRef.
    /// </summary>
    [DllImport(Lib)] public static extern void delete_IBrasatecInterfaceProxy(HandleRef jarg1);
    /// <summary>
    /// Returns a raw pointer to a new native angle pair built from two doubles;
    /// delete_SphericalAnglesProxy releases it.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr new_SphericalAnglesProxy(double jarg1, double jarg2);
    [DllImport(Lib)] public static extern void delete_SphericalAnglesProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern double SphericalAnglesProxy_getHorizontalAngle(HandleRef jarg1);
    [DllImport(Lib)] public static extern double SphericalAnglesProxy_getVerticalAngle(HandleRef jarg1);
    [DllImport(Lib)] public static extern void delete_TimeEstimateProxy(HandleRef jarg1);
    /// <summary>
    /// These return plain doubles while TimeEstimate holds TimeSpans, so the conversion to TimeSpan
    /// happens on the managed side.
    /// </summary>
    [DllImport(Lib)] public static extern double TimeEstimateProxy_getTimeElapsed(HandleRef jarg1);
    [DllImport(Lib)] public static extern double TimeEstimateProxy_getTimeRemaining(HandleRef jarg1);
    [DllImport(Lib)] public static extern double TimeEstimateProxy_getPredictedDuration(HandleRef jarg1);
    [DllImport(Lib)] public static extern void delete_IFrameProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IFrameProxy_clone(HandleRef jarg1);
    [DllImport(Lib)] public static extern void delete_I2DPointProxy(HandleRef jarg1);
    /// <summary>
    /// Both return raw pointers to sub-objects of the point, which are read through the luminance
    /// and color entries further down.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr I2DPointProxy_getLuminance(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr I2DPointProxy_getColor(HandleRef jarg1);
    /// <summary>
    /// The SWIGUpcast entries take and return a bare IntPtr rather than a HandleRef, so they can
    /// map a pointer before any wrapper object holds it.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr I3DPointProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_I3DPointProxy(HandleRef jarg1);
    /// <summary>
    /// Returns the pointer that the three coordinate getters below read from.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr I3DPointProxy_getCartesian3DPoint(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr Cartesian3DPointProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_Cartesian3DPointProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern double Cartesian3DPointProxy_getX(HandleRef jarg1);
    [DllImport(Lib)] public static extern double Cartesian3DPointProxy_getY(HandleRef jarg1);
    [DllImport(Lib)] public static extern double Cartesian3DPointProxy_getZ(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr ILuminanceProxy_getOneByteLuminance(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr OneByteLuminanceProxy_SWIGUpcast(IntPtr jarg1);
    /// <summary>
    /// Luminance crosses as a single byte, so it ranges from 0 to 255.
    /// </summary>
    [DllImport(Lib)] public static extern byte OneByteLuminanceProxy_getLuminance(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IColorProxy_getRGBColorModel(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IRGBColorModelProxy_SWIGUpcast(IntPtr jarg1);
    /// <summary>
    /// Each color channel crosses as its own byte, read one call at a time.
    /// </summary>
    [DllImport(Lib)] public static extern byte IRGBColorModelProxy_getRed(HandleRef jarg1);
    [DllImport(Lib)] public static extern byte IRGBColorModelProxy_getGreen(HandleRef jarg1);
    [DllImport(Lib)] public static extern byte IRGBColorModelProxy_getBlue(HandleRef jarg1);

    // Points and vectors
    [DllImport(Lib)] public static extern IntPtr Cartesian3DPointAndLuminanceProxy_SWIGUpcast(IntPtr jarg1);
    /// <summary>
    /// Overloaded constructors cross as separately named entries: this one takes three doubles and
    /// one byte.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr new_Cartesian3DPointAndLuminanceProxy__SWIG_0(double jarg1, double jarg2, double jarg3, byte jarg4);
    [DllImport(Lib)] public static extern void delete_Cartesian3DPointAndLuminanceProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr Cartesian3DPointLuminanceRgbProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern IntPtr new_Cartesian3DPointLuminanceRgbProxy__SWIG_0(double jarg1, double jarg2, double jarg3, byte jarg4, byte jarg5, byte jarg6, byte jarg7);
    /// <summary>
    /// The second form takes three doubles, a byte and a handle to another native object instead of
    /// the four bytes of the first form.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr new_Cartesian3DPointLuminanceRgbProxy__SWIG_1(double jarg1, double jarg2, double jarg3, byte jarg4, HandleRef jarg5);
    [DllImport(Lib)] public static extern void delete_Cartesian3DPointLuminanceRgbProxy(HandleRef jarg1);
    /// <summary>
    /// Vectors are created and freed natively and are read only through size and getitem.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr new_I3DPointVector();
    [DllImport(Lib)] public static extern void delete_I3DPointVector(HandleRef jarg1);
    /// <summary>
    /// The size is a uint while getitem takes an int index, so a caller casts when looping from 0
    /// to size - 1. An empty vector gives size 0 and has no valid index.
    /// </summary>
    [DllImport(Lib)] public static extern uint I3DPointVector_size(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr I3DPointVector_getitem(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr new_FrameTypeVectorScanner();
    [DllImport(Lib)] public static extern void delete_FrameTypeVectorScanner(HandleRef jarg1);
    [DllImport(Lib)] public static extern uint FrameTypeVectorScanner_size(HandleRef jarg1);
    /// <summary>
    /// Enum vectors return each item as an int for the caller to cast to a managed enum. The native
    /// and managed enums are separate types, as PointFormatTypeProxy in the tests shows.
    /// </summary>
    [DllImport(Lib)] public static extern int FrameTypeVectorScanner_getitem(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr new_PointFormatTypeVector();
    [DllImport(Lib)] public static extern void delete_PointFormatTypeVector(HandleRef jarg1);
    [DllImport(Lib)] public static extern uint PointFormatTypeVector_size(HandleRef jarg1);
    [DllImport(Lib)] public static extern int PointFormatTypeVector_getitem(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr new_PresetTypeVector();
    [DllImport(Lib)] public static extern void delete_PresetTypeVector(HandleRef jarg1);
    [DllImport(Lib)] public static extern uint PresetTypeVector_size(HandleRef jarg1);
    [DllImport(Lib)] public static extern int PresetTypeVector_getitem(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr new_ResolutionTypeVector();
    [DllImport(Lib)] public static extern void delete_ResolutionTypeVector(HandleRef jarg1);
    [DllImport(Lib)] public static extern uint ResolutionTypeVector_size(HandleRef jarg1);
    [DllImport(Lib)] public static extern int ResolutionTypeVector_getitem(HandleRef jarg1, int jarg2);

    // Scanner
    [DllImport(Lib)] public static extern IntPtr IBrasatecScannerProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IBrasatecScannerProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IBrasatecScannerProxy_getBrasatecScanner(HandleRef jarg1);
    /// <summary>
    /// Listener registration passes the listener proxy by HandleRef. That protection lasts only for
    /// this call, not for as long as the listener stays registered.
    /// </summary>
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_addScanDataListener(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_removeScanDataListener(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_addScanProgressListener(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_removeScanProgressListener(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_addScanStateListener(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_removeScanStateListener(HandleRef jarg1, HandleRef jarg2);
    /// <summary>
    /// The scanning state crosses as an int.
    /// </summary>
    [DllImport(Lib)] public static extern int IBrasatecScannerProxy_getScanningState(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_startScan(HandleRef jarg1, HandleRef jarg2);
    /// <summary>
    /// A command that does not fit the scan state is reported as kind 2, which reaches OnError's
    /// default branch and becomes an InvalidOperationException.
    /// </summary>
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_stopScan(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_suspendScan(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IBrasatecScannerProxy_resumeScan(HandleRef jarg1);
    /// <summary>
    /// Returns a raw pointer to a new native scan parameter.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IBrasatecScannerProxy_createScanParameter(HandleRef jarg1);

    // Scan parameters and estimates
    [DllImport(Lib)] public static extern void delete_IScanParameterProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_getResolution(HandleRef jarg1);
    /// <summary>
    /// Setters take the resolution or frame as a handle to a native object, so only values that
    /// hold a native proxy can reach the device.
    /// </summary>
    [DllImport(Lib)] public static extern void IScanParameterProxy_setResolution(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_getFrame(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IScanParameterProxy_setFrame(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern int IScanParameterProxy_getPointFormatType(HandleRef jarg1);
    /// <summary>
    /// The point format crosses as an int in both directions.
    /// </summary>
    [DllImport(Lib)] public static extern void IScanParameterProxy_setPointFormatType(HandleRef jarg1, int jarg2);
    /// <summary>
    /// The default marshaler copies a returned string into a managed string and frees the native
    /// buffer with the CoTaskMem allocator.
    /// </summary>
    [DllImport(Lib)] public static extern string IScanParameterProxy_getScanFilePath(HandleRef jarg1);
    /// <summary>
    /// The path is converted with the default ANSI marshaling, since no CharSet is set.
    /// </summary>
    [DllImport(Lib)] public static extern void IScanParameterProxy_setScanFilePath(HandleRef jarg1, string jarg2);
    /// <summary>
    /// The list entries return native vectors that are read with the matching size and getitem
    /// pairs above.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_listAllScanResolutionTypes(HandleRef jarg1);
    /// <summary>
    /// The create entries take the requested type as an int. The tests expect a type the device
    /// does not offer to surface as an ArgumentException, which OnError builds for kind 1.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_createScanResolution(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_listAllFrameTypes(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_createScanFrame(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_listAllPointFormatTypes(HandleRef jarg1);
    /// <summary>
    /// Runs the estimate synchronously and returns a raw pointer read by the IScanEstimateProxy
    /// getters below.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_estimateScan(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_getDefaultResolution(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanParameterProxy_getDefaultFrame(HandleRef jarg1);
    [DllImport(Lib)] public static extern void delete_IScanEstimateProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanEstimateProxy_getTimeEstimate(HandleRef jarg1);
    /// <summary>
    /// Point counts cross as int.
    /// </summary>
    [DllImport(Lib)] public static extern int IScanEstimateProxy_getPointsNumberRemaining(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IScanEstimateProxy_getPointsNumberScanned(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IScanEstimateProxy_getPointsNumberPredicted(HandleRef jarg1);

    // Resolutions
    [DllImport(Lib)] public static extern void delete_IScanResolutionProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IScanResolutionProxy_getResolutionType(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_clone(HandleRef jarg1);
    /// <summary>
    /// Each typed view takes the generic resolution handle and returns a raw pointer for the
    /// matching I*Proxy entries below.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_getResolutionAngular(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_getResolutionPreset(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_getResolutionSpatial(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_getResolutionTimeBased(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IScanResolutionProxy_getResolutionSpeed(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionAngularProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IResolutionAngularProxy(HandleRef jarg1);
    /// <summary>
    /// The angular interval and its limits cross as pointers to native angle pairs, whereas the
    /// spatial limits further down are plain doubles.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr IResolutionAngularProxy_getIntervalInRadian(HandleRef jarg1);
    /// <summary>
    /// The tests expect an out-of-range pair to surface as ArgumentOutOfRangeException, the type
    /// OnError builds for kind 0.
    /// </summary>
    [DllImport(Lib)] public static extern void IResolutionAngularProxy_setIntervalInRadian(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern IntPtr IResolutionAngularProxy_getResolutionMin(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionAngularProxy_getResolutionMax(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionPresetProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IResolutionPresetProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionPresetProxy_listSupportedPresetTypes(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IResolutionPresetProxy_getPresetType(HandleRef jarg1);
    /// <summary>
    /// The preset crosses as an int.
    /// </summary>
    [DllImport(Lib)] public static extern void IResolutionPresetProxy_setPresetType(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern IntPtr IResolutionSpatialProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IResolutionSpatialProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpatialProxy_getIntervalInMeter(HandleRef jarg1);
    /// <summary>
    /// The spatial interval is a plain double, checked against the min and max getters that follow
    /// it.
    /// </summary>
    [DllImport(Lib)] public static extern void IResolutionSpatialProxy_setIntervalInMeter(HandleRef jarg1, double jarg2);
    [DllImport(Lib)] public static extern double IResolutionSpatialProxy_getResolutionMin(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpatialProxy_getResolutionMax(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionSpeedProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IResolutionSpeedProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getVerticalSpeed(HandleRef jarg1);
    /// <summary>
    /// Speed and frequency each have a setter with its own min and max getters. The tests expect a
    /// frequency above the maximum to raise ArgumentOutOfRangeException.
    /// </summary>
    [DllImport(Lib)] public static extern void IResolutionSpeedProxy_setVerticalSpeed(HandleRef jarg1, double jarg2);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getVerticalSpeedMin(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getVerticalSpeedMax(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getFrequency(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IResolutionSpeedProxy_setFrequency(HandleRef jarg1, double jarg2);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getFrequencyMin(HandleRef jarg1);
    [DllImport(Lib)] public static extern double IResolutionSpeedProxy_getFrequencyMax(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr IResolutionTimeBasedProxy_SWIGUpcast(IntPtr jarg1);
    [DllImport(Lib)] public static extern void delete_IResolutionTimeBasedProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IResolutionTimeBasedProxy_getTimeLimit(HandleRef jarg1);
    /// <summary>
    /// The time limit is an int, and the tests read it as seconds.
    /// </summary>
    [DllImport(Lib)] public static extern void IResolutionTimeBasedProxy_setTimeLimit(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern int IResolutionTimeBasedProxy_getTimeLimitMin(HandleRef jarg1);
    [DllImport(Lib)] public static extern int IResolutionTimeBasedProxy_getTimeLimitMax(HandleRef jarg1);

    // Listeners and updates
    [DllImport(Lib)] public static extern IntPtr new_IScanDataListenerProxy();
    [DllImport(Lib)] public static extern void delete_IScanDataListenerProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IScanDataListenerProxy_onScanDataUpdate(HandleRef jarg1, HandleRef jarg2);
    /// <summary>
    /// The delegate given to a director_connect entry becomes a native-to-managed callback. As with
    /// errorCallback, it must stay referenced on the managed side while the driver may call it,
    /// because the marshaler does not keep it alive past this call.
    /// </summary>
    [DllImport(Lib)] public static extern void SwigDirectorIScanDataListenerProxy_director_connect(HandleRef jarg1, IScanDataListenerProxy.SwigDelegateIScanDataListenerProxy_0 delegate0);
    [DllImport(Lib)] public static extern IntPtr new_IScanProgressListenerProxy();
    [DllImport(Lib)] public static extern void delete_IScanProgressListenerProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IScanProgressListenerProxy_onScanProgress(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IScanProgressListenerProxy_director_connect(HandleRef jarg1, IScanProgressListenerProxy.ScanProgressCallback delegate0);
    [DllImport(Lib)] public static extern IntPtr new_IScanStateListenerProxy();
    [DllImport(Lib)] public static extern void delete_IScanStateListenerProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern void IScanStateListenerProxy_onScanStateChange(HandleRef jarg1, HandleRef jarg2);
    [DllImport(Lib)] public static extern void IScanStateListenerProxy_director_connect(HandleRef jarg1, IScanStateListenerProxy.SwigDelegateIScanStateListenerProxy_0 delegate0);
    /// <summary>
    /// Update objects are built from a handle plus an int, a double or a single int. Their getters
    /// return either raw pointers to native objects or plain values.
    /// </summary>
    [DllImport(Lib)] public static extern IntPtr new_ScanDataUpdateProxy(HandleRef jarg1, int jarg2);
    [DllImport(Lib)] public static extern void delete_ScanDataUpdateProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr ScanDataUpdateProxy_getPointSet(HandleRef jarg1);
    [DllImport(Lib)] public static extern int ScanDataUpdateProxy_getPointFormatType(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr new_ScanProgressUpdateProxy(HandleRef jarg1, double jarg2);
    [DllImport(Lib)] public static extern void delete_ScanProgressUpdateProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr ScanProgressUpdateProxy_getEstimate(HandleRef jarg1);
    /// <summary>
    /// The name is spelled as the library exports it.
    /// </summary>
    [DllImport(Lib)] public static extern double ScanProgressUpdateProxy_getPrecentageDone(HandleRef jarg1);
    [DllImport(Lib)] public static extern IntPtr new_ScanStateUpdateProxy(int jarg1);
    [DllImport(Lib)] public static extern void delete_ScanStateUpdateProxy(HandleRef jarg1);
    [DllImport(Lib)] public static extern int ScanStateUpdateProxy_getScanState(HandleRef jarg1);
  }
}
