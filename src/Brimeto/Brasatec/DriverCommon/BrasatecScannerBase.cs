/*
 * Declares the abstract scanner contract that a driver bridge fills in. It has events for point
 * data, progress and state, a state property, and start, stop, suspend and resume operations that
 * act on a parameter object made by CreateScanParameter.
 */
using System;
using Brimeto.Brasatec.Interfaces.Scanner;

namespace Brimeto.Brasatec.DriverCommon
{
    /// <summary>
    /// The managed scanner API that a scanner driver bridge implements.
    /// </summary>
    public abstract class BrasatecScannerBase
    {
        /// <summary>
        /// Stored exactly as passed, with no null check, for use by derived classes.
        /// </summary>
        protected readonly SensorBase Sensor;

        protected BrasatecScannerBase(SensorBase sensor)
        {
            Sensor = sensor;
        }

        public abstract event EventHandler<ScanDataEventArgs> ScanData;
        public abstract event EventHandler<ScanProgressEventArgs> ScanProgress;
        public abstract event EventHandler<ScanStateChangeEventArgs> ScanStateChanged;

        /// <summary>
        /// The setter is protected, so only derived classes change the reported state.
        /// </summary>
        public abstract ScanState ScanningState { get; protected set; }

        public abstract void StartScan(IScanParameter scanParameter);
        public abstract void StopScan();
        public abstract void SuspendScan();
        public abstract void ResumeScan();
        public abstract IScanParameter CreateScanParameter();
    }
}
