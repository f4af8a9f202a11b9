/*
 * A console walk-through of the scanner API. It builds a BrasatecScanner over a new SensorBase and
 * a new IBrasatecInterfaceProxy, lists the kinds the scan parameter supports, and fills in the
 * parameter before asking for an estimate. It attaches all three event handlers before StartScan,
 * then parks the main thread on a ManualResetEventSlim.
 */
using System;
using System.Linq;
using System.Threading;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.DriverCommon.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Common.Wrapper;
using Brimeto.Brasatec.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.Interfaces.Utilities.Types;

// Opens a scanner, sets up a spatial scan and prints what the scan reports until the scanner is
// Idle again. The first argument may name the point format.
var format = args.Length > 0 ? Enum.Parse<PointFormatType>(args[0]) : PointFormatType.CartesianCoordinatesAndLuminance;
var scanner = new BrasatecScanner(new SensorBase(), new IBrasatecInterfaceProxy());
var parameter = scanner.CreateScanParameter();
Console.WriteLine("Resolution types: " + string.Join(", ", parameter.ListAllScanResolutionTypes()));
Console.WriteLine("Frame types: " + string.Join(", ", parameter.ListAllFrameTypes()));
Console.WriteLine("Point formats: " + string.Join(", ", parameter.ListAllPointFormatTypes()));

// The cast throws InvalidCastException if CreateScanResolution(Spatial) returns anything other
// than a ResolutionSpatial.
var resolution = (ResolutionSpatial)parameter.CreateScanResolution(ResolutionType.Spatial);
// The interval is in meters, so 0.04 asks for 4 cm between measurements.
resolution.IntervalInMeter = 0.04;
parameter.Resolution = resolution;
parameter.PointFormatType = format;
var estimate = parameter.EstimateScan();
// The "0.##" format keeps at most two decimals, so 83.456 seconds prints as 83.46.
Console.WriteLine($"Estimate: {estimate.PointsNumberPredicted} points in {estimate.TimeEstimate.PredictedDuration.TotalSeconds:0.##} s");

// Starts unset. Only the state handler below sets it, and the Wait at the end returns only after
// that.
var idle = new ManualResetEventSlim();
scanner.ScanStateChanged += (sender, e) =>
{
    Console.WriteLine("State: " + e.ScanState);
    // Any state other than Idle leaves the main thread waiting, so a scanner that never reports
    // Idle keeps the program running.
    if (e.ScanState == ScanState.Idle) idle.Set();
};
scanner.ScanProgress += (sender, e) => Console.WriteLine($"Progress: {e.PercentageDone:0.#} %");
// Points is an IEnumerable, so Count() walks the whole batch each time.
scanner.ScanData += (sender, e) => Console.WriteLine($"Data: {e.Points.Count()} points, {e.PointFormatType}");
scanner.StartScan(parameter);
idle.Wait();
