namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper
{
    /// <summary>
    /// Values are numbered from zero in declaration order and must keep the driver's ordering.
    /// </summary>
    public enum PresetTypeProxy
    {
		PresetType_Coarse = 0,
		PresetType_Standard,
		PresetType_Fine,
        PresetType_SuperFine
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

    /// <summary>
    /// Order and values must match the driver's scan states, and every member needs an entry in
    /// ScanStateMap.
    /// </summary>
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
    /// Only the two formats with luminance are turned into points; coordinates alone give no
    /// points.
    /// </summary>
    public enum PointFormatTypeProxy
    {
		PointFormat_CartesianCoordinates = 0,
        PointFormat_CartesianCoordinatesAndLuminance,
        PointFormat_CartesianCoordinatesLuminanceRGB
    }
}
