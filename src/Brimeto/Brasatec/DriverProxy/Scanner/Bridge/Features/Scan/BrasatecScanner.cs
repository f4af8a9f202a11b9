/*
 * Adapts the driver's scanner proxy to the SDK scanner base. It forwards start, stop, suspend and
 * resume calls to the driver and turns the driver's progress, state and data callbacks into .NET
 * events. Each event is backed by a listener container built in the constructor from the driver's
 * matching add and remove methods. Driver callbacks land in nested listener classes, which convert
 * driver types into SDK event arguments and enqueue them on their invoke queue. Scan parameters
 * must come from CreateScanParameter so that StartScan can hand their driver object on.
 */
using System;
using System.Collections.Generic;

using ScanParameters;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Bridge;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;
using Brimeto.Brasatec.Interfaces;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.Interfaces.Scanner.Points;
using Brimeto.Brasatec.Interfaces.Utilities.Point;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan
{
    /// <summary>
    /// The scanner keeps no handler lists of its own, since each event's handlers live in a
    /// container. It reads the scan state from the driver on every request.
    /// </summary>
    public class BrasatecScanner : BrasatecScannerBase
    {
        // Owns the driver's device, so it must live as long as this scanner.
        private readonly IBrasatecInterfaceProxy _interfaceProxy;
        /// <summary>
        /// Scanner view of the driver, obtained from the interface proxy; every scan command and
        /// listener registration goes through it.
        /// </summary>
        private readonly IBrasatecScannerProxy _scannerProxy;
        /// <summary>
        /// Each container gets the sensor plus the matching driver add and remove listener methods,
        /// and backs one of the ScanProgress, ScanStateChanged and ScanData events.
        /// </summary>
        private readonly ListenerBridgeContainer<ScanProgressEventArgs, ProgressListener> _scanProgressContainer;
        private readonly ListenerBridgeContainer<ScanStateChangeEventArgs, StateListener> _scanStateContainer;
        private readonly ListenerBridgeContainer<ScanDataEventArgs, DataListener> _scanDataContainer;
        /// <summary>
        /// Set by StartScan to the last parameter passed in, once its type check has passed.
        /// </summary>
        private ScanParameter _scanParameter;

        public BrasatecScanner(SensorBase sensor, IBrasatecInterfaceProxy proxy) : base(sensor)
        {
            _interfaceProxy = proxy;
            // Must run before the containers are built, because their add and remove delegates are
            // bound to this proxy instance.
            _scannerProxy = IBrasatecScannerProxy.getBrasatecScanner(proxy);

            _scanDataContainer = new ListenerBridgeContainer<ScanDataEventArgs, DataListener>(
                sensor,
                _scannerProxy.addScanDataListener,
                _scannerProxy.removeScanDataListener);

            _scanProgressContainer = new ListenerBridgeContainer<ScanProgressEventArgs, ProgressListener>(
                sensor, 
                _scannerProxy.addScanProgressListener, 
                _scannerProxy.removeScanProgressListener);


            _scanStateContainer = new ListenerBridgeContainer<ScanStateChangeEventArgs, StateListener>(
                sensor, 
                _scannerProxy.addScanStateListener,
                _scannerProxy.removeScanStateListener);
        }

        /// <summary>
        /// Pairs each SDK scan state with its driver counterpart. The state listener and
        /// ScanningState use MapValueToKey to turn a driver value back into an SDK state, e.g.
        /// ScanState_Suspended becomes ScanState.Suspended.
        /// </summary>
        private class ScanStateMap : MappingTable<ScanStateMap, ScanState, ScanStateProxy>
        {
            protected override void Fill()
            {
                Add(ScanState.Idle, ScanStateProxy.ScanState_Idle);
                Add(ScanState.Starting, ScanStateProxy.ScanState_Starting);
                Add(ScanState.Running, ScanStateProxy.ScanState_Running);
                Add(ScanState.Suspending, ScanStateProxy.ScanState_Suspending);
                Add(ScanState.Suspended, ScanStateProxy.ScanState_Suspended);
                Add(ScanState.Resuming, ScanStateProxy.ScanState_Resuming);
                Add(ScanState.Stopping, ScanStateProxy.ScanState_Stopping);
            }
        }

        private class ProgressListener : IScanProgressListenerProxy, IListenerBridge<ScanProgressEventArgs>
        {
            public override void onScanProgress(ScanProgressUpdateProxy scanProgressUpdate)
            {
                // The queue is read into a local once, so a queue cleared on another thread
                // between the null check and Enqueue cannot cause a null dereference. With no
                // queue set, the update is dropped.
                var queue = EventInvokeQueue;

                if (queue == null) return;

                // The driver's estimate is converted by ScanParameter.ConvertEstimate and sent
                // together with the percentage done.
                queue.Enqueue(new ScanProgressEventArgs(ScanParameter.ConvertEstimate(scanProgressUpdate.getEstimate()), scanProgressUpdate.getPrecentageDone()));
            }

            public IEventInvokeQueue<ScanProgressEventArgs> EventInvokeQueue { get; set; }
            public EventHandler<ScanProgressEventArgs> EventHandler { get; set; }
        }

        private class StateListener : IScanStateListenerProxy, IListenerBridge<ScanStateChangeEventArgs>
        {
            public override void onScanStateChange(ScanStateUpdateProxy scanStateUpdate)
            {
                // Same single read of the queue, and the same drop when it is null, as in the
                // progress listener.
                var queue = EventInvokeQueue;

                if (queue == null) return;

                queue.Enqueue(new ScanStateChangeEventArgs(ScanStateMap.Map.MapValueToKey(scanStateUpdate.getScanState())));
            }

            public IEventInvokeQueue<ScanStateChangeEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<ScanStateChangeEventArgs> EventHandler { get; set; }
        }

        private class DataListener : IScanDataListenerProxy, IListenerBridge<ScanDataEventArgs>
        {
            public override void onScanDataUpdate(ScanDataUpdateProxy scanDataUpdate)
            {
                var queue = EventInvokeQueue;

                if (queue == null) return;

                // The point format is used twice: it picks the point class in Mapping3DPoints, and
                // it is mapped to the SDK format for the event arguments.
                queue.Enqueue(new ScanDataEventArgs(
                      Mapping3DPoints(scanDataUpdate.getPointSet(), scanDataUpdate.getPointFormatType()) 
                    , ScanParameter.PointFormatTypeMap.Map.MapValueToKey(scanDataUpdate.getPointFormatType())));
            }

            /// <summary>
            /// As an iterator, this converts nothing while the event arguments are built. Each
            /// point is read from the driver vector only as a handler enumerates, and enumerating
            /// twice reads the vector twice. A format not listed in the switch yields no points.
            /// </summary>
            private IEnumerable<I3DPoint> Mapping3DPoints(I3DPointVector scanDataUpdate, PointFormatTypeProxy scanDataUpdatePointFormatType)
            {
                foreach (var pointProxy in scanDataUpdate)
                {
                    // Each format yields its own point class; plain Cartesian points carry the
                    // position alone.
                    switch (scanDataUpdatePointFormatType)
                    {
                        case PointFormatTypeProxy.PointFormat_CartesianCoordinates:
                            {
                                var posProxy = I3DPointProxy.getCartesian3DPoint(pointProxy);
                                yield return new Cartesian3DPoint(posProxy.getX(), posProxy.getY(), posProxy.getZ());
                            }
                            break;
                        // Luminance is reached by casting the driver point to I2DPointProxy and is
                        // read as a one-byte value.
                        case PointFormatTypeProxy.PointFormat_CartesianCoordinatesAndLuminance:
                            {
                                var posProxy = I3DPointProxy.getCartesian3DPoint(pointProxy);
                                var luminance = I2DPointProxy.getLuminance((I2DPointProxy) pointProxy);

                                yield return new Cartesian3DPointAndLuminance(posProxy.getX(), posProxy.getY(), posProxy.getZ(),
                                    ILuminanceProxy.getOneByteLuminance(luminance).getLuminance());
                            }
                            break;
                        case PointFormatTypeProxy.PointFormat_CartesianCoordinatesLuminanceRGB:
                            {
                                var posProxy = I3DPointProxy.getCartesian3DPoint(pointProxy);
                                var luminance = I2DPointProxy.getLuminance((I2DPointProxy) pointProxy);
                                // The colour is reached through the same cast and read through its
                                // RGB model, giving separate red, green and blue components.
                                var rgbColor = IColorProxy.getRGBColorModel(I2DPointProxy.getColor((I2DPointProxy) pointProxy));

                                yield return new Cartesian3DPointLuminanceRgb(
                                    posProxy.getX(), posProxy.getY(), posProxy.getZ(),
                                    ILuminanceProxy.getOneByteLuminance(luminance).getLuminance(),
                                    rgbColor.getRed(), rgbColor.getGreen(), rgbColor.getBlue());   
                            }
                            break;                                           
                    }
                }
            }

            public IEventInvokeQueue<ScanDataEventArgs> EventInvokeQueue { get; set; }
            public EventHandler<ScanDataEventArgs> EventHandler { get; set; }
        }

        /// <summary>
        /// Adding or removing a handler goes only to the data container; the other two events work
        /// the same way with their own containers.
        /// </summary>
        public override event EventHandler<ScanDataEventArgs> ScanData
        {
            add { _scanDataContainer.Add(value); }
            remove { _scanDataContainer.Remove(value); }
        }

        public override event EventHandler<ScanProgressEventArgs> ScanProgress
        {
            add { _scanProgressContainer.Add(value);}
            remove { _scanProgressContainer.Remove(value);}
        }

        public override event EventHandler<ScanStateChangeEventArgs> ScanStateChanged
        {
            add { _scanStateContainer.Add(value); }
            remove { _scanStateContainer.Remove(value); }
        }

        /// <summary>
        /// Only ScanParameter instances, such as those from CreateScanParameter, carry the driver
        /// object that startScan needs. Any other IScanParameter throws before the stored parameter
        /// changes.
        /// </summary>
        public override void StartScan(IScanParameter scanParameter)
        {
            var converted = scanParameter as ScanParameter;
            if (converted == null) throw new ArgumentException("Unknown subclass of IScanParameter", "scanParameter");
            _scanParameter = converted;

            _scannerProxy.startScan(converted.ProxyObject);
        }

        /// <summary>
        /// Always asks the driver for the current state instead of caching it; values assigned
        /// through the protected setter are discarded.
        /// </summary>
        public override ScanState ScanningState
        {
            get { return ScanStateMap.Map.MapValueToKey(_scannerProxy.getScanningState()); }
            protected set { }
        }

        public override void StopScan()
        {
            _scannerProxy.stopScan();
        }

        public override void SuspendScan()
        {
            _scannerProxy.suspendScan();
        }

        public override void ResumeScan()
        {
            _scannerProxy.resumeScan();
        }

        /// <summary>
        /// Wraps a fresh driver parameter object, so a value returned here is accepted by
        /// StartScan.
        /// </summary>
        public override IScanParameter CreateScanParameter()
        {
            return new ScanParameter(_scannerProxy.createScanParameter());
        }
    }
}
