/*
 * Declares the driver-side enumerations for presets, resolution types, scan states and point
 * formats, each numbered from zero in declaration order. ScanStateProxy lines up with the SDK scan
 * states through the scanner's mapping table, and the point format decides which point class
 * incoming scan data becomes.
 */
namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper
{
    public enum PresetTypeProxy
    {
		PresetType_Coarse = 0,
		PresetType_Standard,
		PresetType_Fine,
        PresetType_SuperFine,
        PresetType_Low
    }

    public enum ResolutionTypeProxy
    {
		ResolutionType_Angular = 0,
		ResolutionType_Spatial,
		ResolutionType_PresetAngles,
        ResolutionType_PresetSpatials,
        ResolutionType_TimeBased,
        ResolutionType_Speed
    };

    public enum ScanStateProxy
    {
        ScanState_Idle = 0,
		ScanState_Starting,
		ScanState_Running,
		ScanState_Suspending,
		ScanState_Suspended,
		ScanState_Resuming,
        ScanState_Stopping
    };

    /// <summary>
    /// Coordinates alone give plain Cartesian points; the two other formats add luminance, and
    /// colour.
    /// </summary>
    public enum PointFormatTypeProxy
    {
		PointFormat_CartesianCoordinates = 0,
        PointFormat_CartesianCoordinatesAndLuminance,
        PointFormat_CartesianCoordinatesLuminanceRGB
    }
}
