/*
 * Tests the managed scan parameter against the native proxy it wraps. Values set through the
 * managed API are read back natively, and native values are read back through the managed API.
 * xUnit builds a fresh instance per test, so each test starts from its own BrasatecScanner and its
 * own new parameter holding the device defaults. Casts to IProxyObjectHolder reach the native
 * proxies. Foreign implementations that hold no proxy check that setters refuse them.
 */
using System;
using System.Linq;
using System.Threading;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.Interfaces.Utilities.Frame;
using Brimeto.Brasatec.Interfaces.Utilities.Types;
using Xunit;

namespace Brimeto.Brasatec.Scanner.Tests
{
    public class ScanParameterTests
    {
        private readonly IScanParameter _parameter =
            new BrasatecScanner(new SensorBase(), new IBrasatecInterfaceProxy()).CreateScanParameter();

        /// <summary>
        /// The cast throws InvalidCastException if the parameter does not hold a native scan
        /// parameter proxy.
        /// </summary>
        private IScanParameterProxy Native => ((IProxyObjectHolder<IScanParameterProxy>)_parameter).ProxyObject;

        private static IScanResolutionProxy ProxyOf(IScanResolution resolution)
        {
            return ((IProxyObjectHolder<IScanResolutionProxy>)resolution).ProxyObject;
        }

        /// <summary>
        /// Claims the Spatial type but holds no proxy, so it cannot be handed to the device.
        /// </summary>
        private class ForeignResolution : IScanResolution
        {
            public ResolutionType ResolutionType => ResolutionType.Spatial;
        }

        private class ForeignFrame : IFrame
        {
        }

        [Fact]
        public void NewParameterHoldsTheDefaultFrameAndResolutionNatively()
        {
            // Read straight from the native default resolution, to compare with the managed
            // wrapper's value.
            var defaultInterval = IScanResolutionProxy.getResolutionSpatial(Native.getDefaultResolution()).getIntervalInMeter();

            // Proxies are compared with Assert.Equal, so the proxy type's own equality decides.
            Assert.Equal(ProxyOf(_parameter.Resolution), Native.getResolution());
            Assert.Equal(((IProxyObjectHolder<IFrameProxy>)_parameter.Frame).ProxyObject, Native.getFrame());
            Assert.Equal(ResolutionType.Spatial, _parameter.Resolution.ResolutionType);
            Assert.Equal(defaultInterval, ((ResolutionSpatial)_parameter.Resolution).IntervalInMeter);
        }

        [Fact]
        public void ListsGiveWhatTheDeviceOffers()
        {
            // Assert.Equal on sequences is order-sensitive, so this also fixes the order in which
            // the device reports types. PresetSpatials is absent, which the speed test relies on.
            Assert.Equal(new[] { ResolutionType.Angular, ResolutionType.Spatial, ResolutionType.PresetAngles, ResolutionType.TimeBased, ResolutionType.Speed },
                _parameter.ListAllScanResolutionTypes());
            Assert.Equal(new[] { FrameType.Scanner, FrameType.Project }, _parameter.ListAllFrameTypes());
            // GetValues lists values in numeric order, here the three declared formats 0 to 2.
            Assert.Equal(Enum.GetValues<PointFormatType>(), _parameter.ListAllPointFormatTypes());
        }

        [Fact]
        public void AngularIntervalIsSetOnTheDeviceWithinItsRange()
        {
            var angular = (ResolutionAngular)_parameter.CreateScanResolution(ResolutionType.Angular);
            var min = angular.ResolutionMin;
            var max = angular.ResolutionMax;
            // Midway horizontally and at the maximum vertically, so the maximum itself must be
            // accepted. For example, min 0.001 and max 0.003 give 0.002.
            var inside = new SphericalAngles((min.HorizontalAngle + max.HorizontalAngle) / 2, max.VerticalAngle);

            angular.IntervalInRadian = inside;

            Assert.Equal(ResolutionType.Angular, angular.ResolutionType);
            // Strict ordering makes the midpoint lie strictly between the limits.
            Assert.True(min.HorizontalAngle < max.HorizontalAngle && min.VerticalAngle < max.VerticalAngle);
            Assert.Equal(inside, angular.IntervalInRadian);
            // Doubling the maximum leaves the range only if it is positive; likewise, halving the
            // minimum vertical drops below the range only if that minimum is positive.
            Assert.Throws<ArgumentOutOfRangeException>(() => angular.IntervalInRadian = new SphericalAngles(max.HorizontalAngle * 2, max.VerticalAngle));
            Assert.Throws<ArgumentOutOfRangeException>(() => angular.IntervalInRadian = new SphericalAngles(min.HorizontalAngle, min.VerticalAngle / 2));
            // Reads the interval back from the native angle pair rather than from the wrapper.
            var device = IScanResolutionProxy.getResolutionAngular(ProxyOf(angular)).getIntervalInRadian();
            Assert.Equal(inside, new SphericalAngles(device.getHorizontalAngle(), device.getVerticalAngle()));
        }

        [Fact]
        public void SpatialIntervalIsSetOnTheDeviceWithinItsRange()
        {
            var spatial = (ResolutionSpatial)_parameter.CreateScanResolution(ResolutionType.Spatial);
            var inside = (spatial.ResolutionMin + spatial.ResolutionMax) / 2;

            spatial.IntervalInMeter = inside;

            Assert.Equal(ResolutionType.Spatial, spatial.ResolutionType);
            Assert.Equal(inside, IScanResolutionProxy.getResolutionSpatial(ProxyOf(spatial)).getIntervalInMeter());
            Assert.Throws<ArgumentOutOfRangeException>(() => spatial.IntervalInMeter = spatial.ResolutionMin / 2);
            // The refused value leaves the earlier interval in place.
            Assert.Equal(inside, spatial.IntervalInMeter);
        }

        [Fact]
        public void PresetIsSetOnTheDeviceAndComparedByPresetAndInterval()
        {
            var fine = (IResolutionPreset)_parameter.CreateScanResolution(ResolutionType.PresetAngles);
            var other = (IResolutionPreset)_parameter.CreateScanResolution(ResolutionType.PresetAngles);
            var angular = (ResolutionAngular)_parameter.CreateScanResolution(ResolutionType.Angular);

            fine.PresetType = PresetType.PresetType_Fine;
            other.PresetType = PresetType.PresetType_Fine;
            // Gives the angular resolution the same interval as the fine preset, so its inequality
            // with fine cannot rest on the interval alone.
            angular.IntervalInRadian = ((ResolutionAngular)fine).IntervalInRadian;

            Assert.Equal(ResolutionType.PresetAngles, fine.ResolutionType);
            // Both sides are ordered, so only the set of presets is checked, not the device's
            // order.
            Assert.Equal(Enum.GetValues<PresetType>().OrderBy(p => p), fine.ListSupportedPresetTypes.OrderBy(p => p));
            Assert.Equal(PresetType.PresetType_Fine, fine.PresetType);
            Assert.True(((IEquatable<IScanResolution>)fine).Equals(other));
            Assert.False(((IEquatable<IScanResolution>)fine).Equals(angular));
            // Changing one preset breaks the equality found before.
            other.PresetType = PresetType.PresetType_Low;
            Assert.Equal(PresetType.PresetType_Low, other.PresetType);
            Assert.False(((IEquatable<IScanResolution>)fine).Equals(other));
        }

        [Fact]
        public void SpeedAndTimeBasedValuesReachTheDevice()
        {
            var speed = _parameter.CreateScanResolution(ResolutionType.Speed);
            var timeBased = _parameter.CreateScanResolution(ResolutionType.TimeBased);
            // Speed and time-based wrappers expose no values, so values are set on the typed
            // native views.
            var speedProxy = IScanResolutionProxy.getResolutionSpeed(ProxyOf(speed));
            var timeBasedProxy = IScanResolutionProxy.getResolutionTimeBased(ProxyOf(timeBased));

            _parameter.Resolution = speed;
            // Predicted points at the default speed, then at the maximum speed, which must give
            // fewer points.
            var slow = _parameter.EstimateScan().PointsNumberPredicted;
            speedProxy.setVerticalSpeed(speedProxy.getVerticalSpeedMax());
            var fast = _parameter.EstimateScan().PointsNumberPredicted;
            _parameter.Resolution = timeBased;
            // Predicted points first without a limit, then with the smallest limit, which is read
            // as seconds below.
            var unlimited = _parameter.EstimateScan().PointsNumberPredicted;
            timeBasedProxy.setTimeLimit(timeBasedProxy.getTimeLimitMin());
            var limited = _parameter.EstimateScan();

            Assert.Equal(ResolutionType.Speed, speed.ResolutionType);
            Assert.Equal(ResolutionType.TimeBased, timeBased.ResolutionType);
            Assert.True(fast < slow);
            Assert.True(limited.PointsNumberPredicted < unlimited);
            Assert.True(limited.TimeEstimate.PredictedDuration <= TimeSpan.FromSeconds(timeBasedProxy.getTimeLimitMin()));
            // One above the maximum frequency must surface as ArgumentOutOfRangeException, the
            // type ScannerNative.OnError builds for error kind 0.
            Assert.Throws<ArgumentOutOfRangeException>(() => speedProxy.setFrequency(speedProxy.getFrequencyMax() + 1));
            // PresetSpatials is not in the device's list, so creating it is refused.
            Assert.Throws<ArgumentException>(() => _parameter.CreateScanResolution(ResolutionType.PresetSpatials));
        }

        [Fact]
        public void SettersKeepOwnResolutionsAndFramesAndRefuseForeignOnes()
        {
            var resolution = _parameter.CreateScanResolution(ResolutionType.Angular);
            var frame = _parameter.CreateScanFrame(FrameType.Project);

            _parameter.Resolution = resolution;
            _parameter.Frame = frame;

            // The getter returns the very wrapper that was set, not a new one.
            Assert.Same(resolution, _parameter.Resolution);
            Assert.Same(frame, _parameter.Frame);
            Assert.Equal(ProxyOf(resolution), Native.getResolution());
            Assert.Equal(((IProxyObjectHolder<IFrameProxy>)frame).ProxyObject, Native.getFrame());
            // Foreign objects are refused, and the checks that follow show the earlier resolution
            // and frame still in place, both managed and native.
            Assert.Throws<ArgumentException>(() => _parameter.Resolution = new ForeignResolution());
            Assert.Throws<ArgumentException>(() => _parameter.Frame = new ForeignFrame());
            Assert.Same(resolution, _parameter.Resolution);
            Assert.Same(frame, _parameter.Frame);
            Assert.Equal(ProxyOf(resolution), Native.getResolution());
        }

        [Fact]
        public void PointFormatAndScanFilePathRoundTripThroughTheDevice()
        {
            // A space and a non-ASCII letter exercise the path's string conversion across the
            // boundary.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "scan ä.txt");

            _parameter.PointFormatType = PointFormatType.CartesianCoordinatesLuminanceRGB;
            _parameter.ScanFilePath = path;

            Assert.Equal(PointFormatType.CartesianCoordinatesLuminanceRGB, _parameter.PointFormatType);
            // The native side reports its own enum type, PointFormatTypeProxy.
            Assert.Equal(PointFormatTypeProxy.PointFormat_CartesianCoordinatesLuminanceRGB, Native.getPointFormatType());
            Assert.Equal(path, _parameter.ScanFilePath);
            // 99 is not a declared format, so the set is refused and the old format stays.
            Assert.Throws<ArgumentOutOfRangeException>(() => _parameter.PointFormatType = (PointFormatType)99);
            Assert.Equal(PointFormatType.CartesianCoordinatesLuminanceRGB, _parameter.PointFormatType);
        }

        [Fact]
        public void EstimatesAgreeSyncAndAsyncAndGrowWithAFinerInterval()
        {
            var spatial = (ResolutionSpatial)_parameter.CreateScanResolution(ResolutionType.Spatial);
            // The largest interval gives the coarsest estimate.
            spatial.IntervalInMeter = spatial.ResolutionMax;
            _parameter.Resolution = spatial;
            var state = new object();
            var called = new ManualResetEventSlim();
            IAsyncResult seen = null;

            var coarse = _parameter.EstimateScan();
            // The callback must receive this same IAsyncResult, and AsyncState must carry the
            // passed object through.
            var result = _parameter.BeginEstimateScan(r => { seen = r; called.Set(); }, state);
            // EndEstimateScan waits for the result, but the callback may still be running, hence
            // the bounded Wait below.
            var async = _parameter.EndEstimateScan(result);
            // A quarter of the maximum is finer, so more points and a longer duration are
            // expected.
            spatial.IntervalInMeter = spatial.ResolutionMax / 4;
            var fine = _parameter.EstimateScan();

            Assert.True(called.Wait(TimeSpan.FromSeconds(30)));
            Assert.Same(result, seen);
            Assert.Same(state, result.AsyncState);
            Assert.Equal(coarse.PointsNumberPredicted, async.PointsNumberPredicted);
            Assert.Equal(coarse.TimeEstimate.PredictedDuration, async.TimeEstimate.PredictedDuration);
            // An estimate made before any scan has nothing scanned and nothing elapsed, so
            // remaining equals predicted, both in points and in time.
            Assert.Equal(0, coarse.PointsNumberScanned);
            Assert.Equal(coarse.PointsNumberPredicted, coarse.PointsNumberRemaining);
            Assert.Equal(TimeSpan.Zero, coarse.TimeEstimate.Elapsed);
            Assert.Equal(coarse.TimeEstimate.PredictedDuration, coarse.TimeEstimate.Remaining);
            Assert.True(fine.PointsNumberPredicted > coarse.PointsNumberPredicted);
            Assert.True(fine.TimeEstimate.PredictedDuration > coarse.TimeEstimate.PredictedDuration);
        }
    }
}
