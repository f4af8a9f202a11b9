/*
 * Holds the settings of one scan together with factories and listings. The List methods report the
 * supported frame, point-format and resolution kinds. The Create methods build frame and
 * resolution objects to assign back into Frame and Resolution. The estimate comes either directly
 * or as a Begin/End pair.
 */
using System;
using System.Collections.Generic;
using Brimeto.Brasatec.Interfaces.Utilities.Frame;
using Brimeto.Brasatec.Interfaces.Utilities.Types;

namespace Brimeto.Brasatec.Interfaces.Scanner
{
    /// <summary>
    /// The settings of one scan; made by the scanner's CreateScanParameter and passed to StartScan.
    /// </summary>
    public interface IScanParameter
    {
        IFrame Frame { get; set; }
        PointFormatType PointFormatType { get; set; }
        IScanResolution Resolution { get; set; }
        string ScanFilePath { get; set; }
        /// <summary>
        /// Pass the returned IAsyncResult to EndEstimateScan to get the estimate.
        /// </summary>
        IAsyncResult BeginEstimateScan(AsyncCallback callback, object state);
        IFrame CreateScanFrame(FrameType scanFrameType);
        IScanResolution CreateScanResolution(ResolutionType resolutionType);
        IScanEstimate EndEstimateScan(IAsyncResult asyncResult);
        IScanEstimate EstimateScan();
        IEnumerable<FrameType> ListAllFrameTypes();
        IEnumerable<PointFormatType> ListAllPointFormatTypes();
        IEnumerable<ResolutionType> ListAllScanResolutionTypes();
    }
}
