/*
 * Wraps a native scan-parameter proxy as the public IScanParameter, translating values between
 * public and proxy types in both directions. Frame and resolution wrappers are cached in fields;
 * the constructor fills both caches at once, and when the proxy has no value of its own it is
 * given a clone of its default. Setters accept only wrappers that carry their own proxy, and push
 * that proxy back so the wrapper and the native object stay in step. Enums cross the boundary
 * through the nested mapping tables, and estimates through ConvertEstimate.
 */
using System;
using System.Collections.Generic;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common;
using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.Interfaces.Scanner.Points;
using Brimeto.Brasatec.Interfaces.Utilities.Frame;
using Brimeto.Brasatec.Interfaces.Utilities.Time;
using Brimeto.Brasatec.Interfaces.Utilities.Types;
using FrameMapper = Brimeto.Brasatec.DriverProxy.Common.Bridge.Utilities.Frame.Frame;

namespace ScanParameters
{
  /// <summary>
  ///   Proxy class for IScanParameter implementation.
  /// </summary>
  internal class ScanParameter : IScanParameter, IProxyObjectHolder<IScanParameterProxy>
  {
    /// <summary>
    /// Cached wrapper for the proxy's frame; while null, the Frame getter builds it.
    /// </summary>
    private IFrame _frame;
    private IScanResolution _resolution;
    private readonly IScanParameterProxy _proxy;

    #region Constructor

    /// <summary>
    /// ProxyObject is set first because UpdateFromProxy reads through it; after construction both
    /// caches are filled.
    /// </summary>
    public ScanParameter(IScanParameterProxy proxy)
    {
      _proxy = proxy;
      UpdateFromProxy();
    }

    #endregion

    public IFrame Frame
    {
      get
      {
        if (_frame == null)
        {
          // With no frame on the proxy, a clone of the default is used rather than the default
          // object itself.
          var frameProxy = ProxyObject.getFrame() ?? ProxyObject.getDefaultFrame().clone();
          _frame = FrameMapper.MapFrame(frameProxy);
          // Writing the proxy back ties the cached wrapper and the native side to the same frame
          // object, including a newly made clone.
          ProxyObject.setFrame(frameProxy);
        }
        return _frame;
      }
      set
      {
        // Only wrappers that expose their IFrameProxy can be forwarded to the native side.
        var holder = value as IProxyObjectHolder<IFrameProxy>;
        if (holder == null)
        {
          throw new ArgumentException("Unknown IFrame subclass", "value");
        }
        // The cache is updated before the proxy call; if setFrame throws, _frame already holds the
        // new value.
        _frame = value;
        ProxyObject.setFrame(holder.ProxyObject);
      }
    }

    public PointFormatType PointFormatType
    {
      // Read on every access, not cached, so it always reflects the proxy.
      get { return PointFormatTypeMap.Map.MapValueToKey(ProxyObject.getPointFormatType()); }
      set { ProxyObject.setPointFormatType(PointFormatTypeMap.Map.MapKeyToValue(value)); }
    }

    public IScanResolution Resolution
    {
      get
      {
        if (_resolution == null)
        {
          // Same lazy pattern as Frame: a clone of the default is used when the proxy has none,
          // then it is written back to the proxy.
          var resolutionProxy = ProxyObject.getResolution() ?? ProxyObject.getDefaultResolution().clone();
          _resolution = MapResolution(resolutionProxy);
          ProxyObject.setResolution(resolutionProxy);
        }
        return _resolution;
      }
      set
      {
        var holder = value as IProxyObjectHolder<IScanResolutionProxy>;
        if (holder == null)
        {
          throw new ArgumentException("Unknown subclass of IScanResolution", "value");
        }
        _resolution = value;
        ProxyObject.setResolution(holder.ProxyObject);
      }
    }

    public string ScanFilePath
    {
      get { return ProxyObject.getScanFilePath(); }
      set { ProxyObject.setScanFilePath(value); }
    }

    /// <summary>
    /// Runs EstimateScan through AsyncHelper; finish the call with EndEstimateScan and the same
    /// IAsyncResult.
    /// </summary>
    public IAsyncResult BeginEstimateScan(AsyncCallback callback, object state)
    {
      return AsyncHelper.BeginMethod<IScanEstimate>(EstimateScan, callback, state);
    }

    /// <summary>
    /// Returns a new wrapper but changes neither _frame nor the cache; assign the result to Frame
    /// to make it current.
    /// </summary>
    public IFrame CreateScanFrame(FrameType scanFrameType)
    {
      return
          FrameMapper.MapFrame(
            ProxyObject.createScanFrame(
              FrameMapper.FrameTypeMap.Map.MapKeyToValue(scanFrameType)));
    }

    public IScanResolution CreateScanResolution(ResolutionType resolutionType)
    {
      return
        MapResolution(ProxyObject.createScanResolution(ResolutionTypeMap.Map.MapKeyToValue(resolutionType)));
    }

    /// <summary>
    /// Chooses the wrapper class from the proxy's own type tag; for example, a proxy reporting
    /// ResolutionType_Speed becomes a SpeedResolution, and a tag with no case here throws.
    /// </summary>
    private IScanResolution MapResolution(IScanResolutionProxy proxy)
    {
      switch (proxy.getResolutionType())
      {
        case ResolutionTypeProxy.ResolutionType_Angular:
          return new AngularResolution(proxy);
        case ResolutionTypeProxy.ResolutionType_Spatial:
          return new SpatialResolution(proxy);
        case ResolutionTypeProxy.ResolutionType_PresetAngles:
          return new PresetScanResolution(proxy);
        case ResolutionTypeProxy.ResolutionType_Speed:
          return new SpeedResolution(proxy);
        case ResolutionTypeProxy.ResolutionType_TimeBased:
          return new TimeBasedResolution(proxy);
      }
      // this point should never be reached!
      throw new ArgumentOutOfRangeException();
    }

    public IScanEstimate EndEstimateScan(IAsyncResult asyncResult)
    {
      return AsyncHelper.EndMethod<IScanEstimate>(asyncResult);
    }

    public IScanEstimate EstimateScan()
    {
      return ConvertEstimate(ProxyObject.estimateScan());
    }

    /// <summary>
    /// Proxy times are taken as seconds, so an elapsed value of 90 becomes a TimeSpan of 1 min 30
    /// s; point counts are passed through unchanged.
    /// </summary>
    internal static IScanEstimate ConvertEstimate(IScanEstimateProxy proxy)
    {
      var timeEstimateProxy = proxy.getTimeEstimate();
      return new ScanEstimate(
        new TimeEstimate(
          TimeSpan.FromSeconds(timeEstimateProxy.getTimeElapsed()),
          TimeSpan.FromSeconds(timeEstimateProxy.getTimeRemaining()),
          TimeSpan.FromSeconds(timeEstimateProxy.getPredictedDuration())),
          proxy.getPointsNumberScanned(),
          proxy.getPointsNumberRemaining(),
          proxy.getPointsNumberPredicted());
    }

    /// <summary>
    /// Builds a new list on each call, keeping the proxy's order and mapping each entry back to the
    /// public enum.
    /// </summary>
    public IEnumerable<FrameType> ListAllFrameTypes()
    {
      var enumerations = new List<FrameType>();
      foreach (var frameTypeProxy in ProxyObject.listAllFrameTypes())
      {
        enumerations.Add(FrameMapper.FrameTypeMap.Map.MapValueToKey(frameTypeProxy));
      }
      return enumerations;
    }

    public IEnumerable<PointFormatType> ListAllPointFormatTypes()
    {
      var enumerations = new List<PointFormatType>();
      foreach (var formatTypeProxy in ProxyObject.listAllPointFormatTypes())
      {
        enumerations.Add(PointFormatTypeMap.Map.MapValueToKey(formatTypeProxy));
      }
      return enumerations;
    }

    public IEnumerable<ResolutionType> ListAllScanResolutionTypes()
    {
      var enumerations = new List<ResolutionType>();
      foreach (var resolutionTypeProxy in ProxyObject.listAllScanResolutionTypes())
      {
        enumerations.Add(ResolutionTypeMap.Map.MapValueToKey(resolutionTypeProxy));
      }
      return enumerations;
    }

    public IScanParameterProxy ProxyObject
    {
      get { return _proxy; }
    }

    /// <summary>
    /// Reading each property fills its cache only while the field is null, so values that are
    /// already cached are kept.
    /// </summary>
    public void UpdateFromProxy()
    {
      // refresh all fields
      _ = Frame;
      _ = Resolution;
    }
    /// <summary>
    /// Pairs each public point format with its proxy value; MapKeyToValue serves the setter and
    /// MapValueToKey serves the getter and the list.
    /// </summary>
    internal class PointFormatTypeMap : MappingTable<PointFormatTypeMap, PointFormatType, PointFormatTypeProxy>
    {
      protected override void Fill()
      {
        Add(PointFormatType.CartesianCoordinates, PointFormatTypeProxy.PointFormat_CartesianCoordinates);
        Add(PointFormatType.CartesianCoordinatesAndLuminance, PointFormatTypeProxy.PointFormat_CartesianCoordinatesAndLuminance);
        Add(PointFormatType.CartesianCoordinatesLuminanceRGB, PointFormatTypeProxy.PointFormat_CartesianCoordinatesLuminanceRGB);
      }
    }

    /// <summary>
    /// Converts resolution types in both directions for CreateScanResolution and
    /// ListAllScanResolutionTypes; MapResolution switches directly on the proxy enum instead.
    /// </summary>
    private class ResolutionTypeMap : MappingTable<ResolutionTypeMap, ResolutionType, ResolutionTypeProxy>
    {
      protected override void Fill()
      {
        Add(ResolutionType.Angular, ResolutionTypeProxy.ResolutionType_Angular);
        Add(ResolutionType.Spatial, ResolutionTypeProxy.ResolutionType_Spatial);
        Add(ResolutionType.PresetAngles, ResolutionTypeProxy.ResolutionType_PresetAngles);
        Add(ResolutionType.PresetSpatials, ResolutionTypeProxy.ResolutionType_PresetSpatials);
        Add(ResolutionType.TimeBased, ResolutionTypeProxy.ResolutionType_TimeBased);
        Add(ResolutionType.Speed, ResolutionTypeProxy.ResolutionType_Speed);
      }
    }
  }
}
