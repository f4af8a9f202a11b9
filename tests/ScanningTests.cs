/*
 * Exercises a BrasatecScanner built over one SensorBase and one IBrasatecInterfaceProxy per test
 * instance: scans are started and a ScanLog records the order of state, data and progress events,
 * the point types each format yields, suspend, resume and stop behaviour, refused commands, the
 * scan file and handler removal. Helpers build a halved-interval parameter for short scans and
 * parse the scan file into rows of numbers. Every assertion follows a wait on the log. Repeated
 * scans pass a count to that wait so it targets the current scan. The last tests use proxy
 * listeners and weak references to check collection and listener behaviour.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.Interfaces.Scanner.Points;
using Brimeto.Brasatec.Interfaces.Utilities.Point;
using Brimeto.Brasatec.Interfaces.Utilities.Types;
using Xunit;

namespace Brimeto.Brasatec.Scanner.Tests
{
    public class ScanningTests
    {
        private readonly SensorBase _sensor = new SensorBase();
        private readonly IBrasatecInterfaceProxy _device = new IBrasatecInterfaceProxy();
        /// <summary>
        /// Assigned in the constructor because it needs both instance fields, which a field
        /// initializer cannot reference.
        /// </summary>
        private readonly BrasatecScanner _scanner;

        public ScanningTests()
        {
            _scanner = new BrasatecScanner(_sensor, _device);
        }

        private class DataListener : IScanDataListenerProxy
        {
            public override void onScanDataUpdate(ScanDataUpdateProxy scanDataUpdate) { }
        }

        private class ProgressListener : IScanProgressListenerProxy
        {
            public override void onScanProgress(ScanProgressUpdateProxy scanProgressUpdate) { }
        }

        private class StateListener : IScanStateListenerProxy
        {
            public override void onScanStateChange(ScanStateUpdateProxy scanStateUpdate) { }
        }

        /// <summary>
        /// Registers one listener of each kind on the proxy and returns all three as disposables,
        /// so callers can keep them alive, suppress their finalizers or track them.
        /// </summary>
        private static List<IDisposable> AddListeners(IBrasatecScannerProxy scannerProxy,
            IScanDataListenerProxy data, IScanProgressListenerProxy progress, IScanStateListenerProxy state)
        {
            scannerProxy.addScanDataListener(data);
            scannerProxy.addScanProgressListener(progress);
            scannerProxy.addScanStateListener(state);
            return new List<IDisposable> { data, progress, state };
        }

        /// <summary>
        /// Registers listeners whose wrappers become garbage with no finalizer to unregister them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<WeakReference> AddUnreachableListeners(IBrasatecScannerProxy scannerProxy)
        {
            // Only the returned weak references leave this method, so nothing strong keeps these
            // listeners reachable once it returns.
            var listeners = AddListeners(scannerProxy, new DataListener(), new ProgressListener(), new StateListener());
            // Per the summary, suppressing finalization stops the wrappers from unregistering
            // themselves, so any later effect on the scan must come from listeners that are simply
            // unreachable.
            listeners.ForEach(GC.SuppressFinalize);
            return listeners.Select(listener => new WeakReference(listener)).ToList();
        }

        /// <summary>
        /// NoInlining keeps the listener locals in this method's own frame, so they cannot stay
        /// reachable from the caller while it forces collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<WeakReference> DropStateListeners()
        {
            var disposed = new StateListener();
            disposed.Dispose();
            // Both references track resurrection, so they report alive until the objects are
            // actually reclaimed rather than merely queued for finalization. One listener is
            // disposed first and the other is not.
            return new List<WeakReference> { new WeakReference(disposed, true), new WeakReference(new StateListener(), true) };
        }

        /// <summary>
        /// Implements IScanParameter but does not come from CreateScanParameter, so StartScan has a
        /// parameter it did not create.
        /// </summary>
        private class ForeignParameter : IScanParameter
        {
            public Interfaces.Utilities.Frame.IFrame Frame { get; set; }
            public PointFormatType PointFormatType { get; set; }
            public IScanResolution Resolution { get; set; }
            public string ScanFilePath { get; set; }
            public IAsyncResult BeginEstimateScan(AsyncCallback callback, object state) => null;
            public Interfaces.Utilities.Frame.IFrame CreateScanFrame(Interfaces.Utilities.Frame.FrameType scanFrameType) => null;
            public IScanResolution CreateScanResolution(ResolutionType resolutionType) => null;
            public IScanEstimate EndEstimateScan(IAsyncResult asyncResult) => null;
            public IScanEstimate EstimateScan() => null;
            public IEnumerable<Interfaces.Utilities.Frame.FrameType> ListAllFrameTypes() => null;
            public IEnumerable<PointFormatType> ListAllPointFormatTypes() => null;
            public IEnumerable<ResolutionType> ListAllScanResolutionTypes() => null;
        }

        /// <summary>
        /// A parameter with a coarse spatial interval, for a short scan.
        /// </summary>
        private IScanParameter CoarseParameter(PointFormatType format)
        {
            var parameter = _scanner.CreateScanParameter();
            var spatial = (ResolutionSpatial)parameter.CreateScanResolution(ResolutionType.Spatial);
            // Halving ResolutionMax sets the interval that the summary calls coarse, which the
            // tests use to keep scans short.
            spatial.IntervalInMeter = spatial.ResolutionMax / 2;
            parameter.Resolution = spatial;
            parameter.PointFormatType = format;
            return parameter;
        }

        private static List<double[]> ReadScanFile(string path)
        {
            // Each line is split on single spaces and parsed with the invariant culture, so
            // decimal points read the same under any current culture; "1.5 -2 3" gives {1.5, -2,
            // 3}.
            return File.ReadAllLines(path)
                .Select(line => line.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                .ToList();
        }

        [Fact]
        public void ScanReportsStatesDataAndProgressInOrderOnTheSensor()
        {
            var log = new ScanLog(_scanner);
            var parameter = _scanner.CreateScanParameter();
            // Taken before the scan so the final progress estimate and the logged point total can
            // be compared to it.
            var predicted = parameter.EstimateScan().PointsNumberPredicted;

            _scanner.StartScan(parameter);
            log.WaitForState(ScanState.Idle);

            var events = log.Events;
            // The recorded states must be exactly these three, with no extra transitions.
            Assert.Equal(new[] { ScanState.Starting, ScanState.Running, ScanState.Idle }, log.States);
            Assert.IsType<ScanStateChangeEventArgs>(events[1]);
            Assert.IsType<ScanStateChangeEventArgs>(events[events.Count - 1]);
            // Between the second and the last event, data and progress must alternate in pairs;
            // with nine events this checks (2,3), (4,5) and (6,7), and event 8 is the closing
            // state change.
            for (var i = 2; i < events.Count - 1; i += 2)
            {
                Assert.IsType<ScanDataEventArgs>(events[i]);
                Assert.IsType<ScanProgressEventArgs>(events[i + 1]);
            }
            var progress = events.OfType<ScanProgressEventArgs>().ToList();
            Assert.Equal(100, progress.Last().PercentageDone);
            Assert.Equal(predicted, progress.Last().Estimate.PointsNumberScanned);
            Assert.Equal(predicted, log.PointCount);
            // Every event must come from the SensorBase passed to the constructor, not from the
            // scanner or the proxy.
            Assert.All(log.Senders, sender => Assert.Same(_sensor, sender));
        }

        [Fact]
        public void EachPointFormatGivesItsPointsWithTheScannedValues()
        {
            var points = new Dictionary<PointFormatType, List<I3DPoint>>();
            // One temp file is shared by all formats, so the comparison inside the loop requires
            // the file to hold only the latest scan's points.
            var path = Path.GetTempFileName();
            var log = new ScanLog(_scanner);
            foreach (var format in Enum.GetValues<PointFormatType>())
            {
                var parameter = CoarseParameter(format);
                parameter.ScanFilePath = path;
                _scanner.StartScan(parameter);
                // The count is one more than the scans already finished: 1 for the first format, 2
                // for the second, so each wait targets the Idle of the scan just started.
                log.WaitForState(ScanState.Idle, points.Count + 1);
                // The log keeps batches from every scan in the loop, so they are filtered by this
                // scan's format.
                points[format] = log.Batches.Where(b => b.PointFormatType == format).SelectMany(b => b.Points).ToList();
                Assert.Equal(ReadScanFile(path), points[format].Select(p => new[] { p.X, p.Y, p.Z }));
            }

            var plain = points[PointFormatType.CartesianCoordinates];
            var withLuminance = points[PointFormatType.CartesianCoordinatesAndLuminance].Cast<Cartesian3DPointAndLuminance>().ToList();
            var withColour = points[PointFormatType.CartesianCoordinatesLuminanceRGB].Cast<Cartesian3DPointLuminanceRgb>().ToList();
            // Comparing GetType exactly rejects derived point types, so plain scans must give bare
            // Cartesian3DPoint instances.
            Assert.All(plain, p => Assert.Equal(typeof(Cartesian3DPoint), p.GetType()));
            Assert.All(withLuminance, p => Assert.Equal(typeof(Cartesian3DPointAndLuminance), p.GetType()));
            // The luminance scan and the RGB scan run with the same parameters, so they must
            // report the same luminance for each point in order.
            Assert.Equal(withLuminance.Select(p => p.Luminance), withColour.Select(p => p.Luminance));
            // More than one distinct value shows that real scanned values are carried, not a
            // constant.
            Assert.True(withLuminance.Select(p => p.Luminance).Distinct().Count() > 1);
            Assert.True(withColour.Select(p => (p.Red, p.Green, p.Blue)).Distinct().Count() > 1);
        }

        [Fact]
        public void SuspendedScanSendsNoDataUntilResumedAndThenCompletes()
        {
            var log = new ScanLog(_scanner);
            var parameter = _scanner.CreateScanParameter();
            _scanner.StartScan(parameter);
            // Suspending only after the first data arrives makes sure the scan is already running.
            log.WaitForData();

            _scanner.SuspendScan();
            log.WaitForState(ScanState.Suspended);
            Assert.Equal(ScanState.Suspended, _scanner.ScanningState);
            _scanner.ResumeScan();
            log.WaitForState(ScanState.Idle);

            var events = log.Events;
            Assert.Equal(new[] { ScanState.Starting, ScanState.Running, ScanState.Suspending, ScanState.Suspended, ScanState.Resuming, ScanState.Running, ScanState.Idle },
                log.States);
            var suspending = events.FindIndex(e => (e as ScanStateChangeEventArgs)?.ScanState == ScanState.Suspending);
            var resuming = events.FindIndex(e => (e as ScanStateChangeEventArgs)?.ScanState == ScanState.Resuming);
            // The window runs from the Suspending event up to, but not including, Resuming; no
            // data may arrive in it.
            Assert.DoesNotContain(events.Skip(suspending).Take(resuming - suspending), e => e is ScanDataEventArgs);
            Assert.Equal(100, events.OfType<ScanProgressEventArgs>().Last().PercentageDone);
            // After resuming, the total still reaches the full prediction, so no points are lost
            // or repeated across the pause.
            Assert.Equal(parameter.EstimateScan().PointsNumberPredicted, log.PointCount);
            Assert.Equal(ScanState.Idle, _scanner.ScanningState);
        }

        [Fact]
        public void StoppedScanEndsEarlyAndSendsNothingAfterIdle()
        {
            var log = new ScanLog(_scanner);
            var parameter = _scanner.CreateScanParameter();
            _scanner.StartScan(parameter);
            log.WaitForData();

            _scanner.StopScan();
            log.WaitForState(ScanState.Idle);
            // Marks where the first scan's events end, so the restart's events can be told apart.
            var count = log.Events.Count;
            _scanner.StartScan(parameter);
            // Waits for the second Starting, then stops the scan while it is still starting.
            log.WaitForState(ScanState.Starting, 2);
            _scanner.StopScan();
            log.WaitForState(ScanState.Idle, 2);

            Assert.Equal(new[] { ScanState.Starting, ScanState.Running, ScanState.Stopping, ScanState.Idle }, log.States.Take(4));
            // The first event after the first scan's Idle must be the restart's Starting, so
            // nothing arrived after Idle.
            Assert.Equal(ScanState.Starting, ((ScanStateChangeEventArgs)log.Events[count]).ScanState);
            // Fewer points than predicted shows the stop cut the first scan short.
            Assert.True(log.Events.Take(count).OfType<ScanDataEventArgs>().Sum(b => b.Points.Count()) < parameter.EstimateScan().PointsNumberPredicted);
        }

        [Fact]
        public void CommandsThatDoNotFitTheStateOrParameterAreRefused()
        {
            var log = new ScanLog(_scanner);

            // With no scan running, suspending is refused.
            Assert.Throws<InvalidOperationException>(() => _scanner.SuspendScan());
            Assert.Throws<ArgumentException>(() => _scanner.StartScan(new ForeignParameter()));
            _scanner.StartScan(_scanner.CreateScanParameter());
            // A second start while a scan is active is refused.
            Assert.Throws<InvalidOperationException>(() => _scanner.StartScan(_scanner.CreateScanParameter()));
            _scanner.StopScan();
            log.WaitForState(ScanState.Idle);

            // The log begins with Starting from the valid start, so the refused Suspend added no
            // state change before it.
            Assert.Equal(ScanState.Starting, log.States.First());
        }

        [Fact]
        public void ScanFileGetsOneLinePerPoint()
        {
            var log = new ScanLog(_scanner);
            var parameter = CoarseParameter(PointFormatType.CartesianCoordinatesAndLuminance);
            parameter.ScanFilePath = Path.GetTempFileName();

            _scanner.StartScan(parameter);
            log.WaitForState(ScanState.Idle);

            var lines = ReadScanFile(parameter.ScanFilePath);
            Assert.Equal(parameter.EstimateScan().PointsNumberPredicted, lines.Count);
            // Even with the luminance format, each line holds only the three coordinates.
            Assert.All(lines, line => Assert.Equal(3, line.Length));
        }

        [Fact]
        public void RemovingTheLastHandlerStopsOnlyThatEvent()
        {
            var log = new ScanLog(_scanner);
            EventHandler<ScanDataEventArgs> other = (sender, e) => { };
            _scanner.ScanData += other;
            // Adding and then removing another handler leaves the log's own data handler as the
            // only subscriber.
            _scanner.ScanData -= other;
            // Runs on the sensor's queue after the first progress event, a fixed point in the order.
            _scanner.ScanProgress += (sender, e) => _scanner.ScanData -= log.OnData;

            _scanner.StartScan(_scanner.CreateScanParameter());
            log.WaitForState(ScanState.Idle);
            _scanner.ScanData += log.OnData;
            _scanner.StartScan(CoarseParameter(PointFormatType.CartesianCoordinates));
            log.WaitForState(ScanState.Idle, 2);

            var events = log.Events;
            var firstProgress = events.FindIndex(e => e is ScanProgressEventArgs);
            var firstIdle = events.FindIndex(e => (e as ScanStateChangeEventArgs)?.ScanState == ScanState.Idle);
            // The data event just before the first progress event was still delivered, so removal
            // takes effect only from that point.
            Assert.IsType<ScanDataEventArgs>(events[firstProgress - 1]);
            Assert.DoesNotContain(events.Skip(firstProgress).Take(firstIdle - firstProgress), e => e is ScanDataEventArgs);
            // Progress still reaches 100 in the first scan, so removing the data handler did not
            // stop the progress events.
            Assert.Equal(100, events.Take(firstIdle).OfType<ScanProgressEventArgs>().Last().PercentageDone);
            // Re-subscribing before the second scan lets data arrive again.
            Assert.Contains(events.Skip(firstIdle), e => e is ScanDataEventArgs);
        }

        [Fact]
        public void UpdatesForListenersWithoutHandlerOrCollectedAreDropped()
        {
            var scannerProxy = IBrasatecScannerProxy.getBrasatecScanner(_device);
            // Base proxy listeners with no overridden handler, kept reachable until GC.KeepAlive
            // at the end.
            var plain = AddListeners(scannerProxy, new IScanDataListenerProxy(), new IScanProgressListenerProxy(), new IScanStateListenerProxy());
            var unreachable = AddUnreachableListeners(scannerProxy);
            // Collects the listeners that are now reachable only through weak references before
            // the scan starts.
            GC.Collect();
            var log = new ScanLog(_scanner);
            var parameter = CoarseParameter(PointFormatType.CartesianCoordinates);

            _scanner.StartScan(parameter);
            log.WaitForState(ScanState.Idle);

            // Requires that registering a listener kept no strong reference to it.
            Assert.All(unreachable, listener => Assert.False(listener.IsAlive));
            // Neither handlerless nor collected listeners may disturb the scanner's own events.
            Assert.Equal(new[] { ScanState.Starting, ScanState.Running, ScanState.Idle }, log.States);
            Assert.Equal(parameter.EstimateScan().PointsNumberPredicted, log.PointCount);
            GC.KeepAlive(plain);
        }

        [Fact]
        public void DroppedStateListenersAreFinalizedAndCollected()
        {
            var dropped = DropStateListeners();
            GC.Collect();
            // The first collection queues finalizable listeners, this runs their finalizers and
            // the next collection reclaims them, which the resurrection-tracking references need
            // before reporting dead.
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.All(dropped, listener => Assert.False(listener.IsAlive));
        }
    }
}
