/*
 * Value sets for the scanner API: six resolution kinds, five preset levels and seven scan states.
 */
namespace Brimeto.Brasatec.Interfaces.Scanner
{
    public enum ResolutionType
    {
        Angular,
        Spatial,
        PresetAngles,
        PresetSpatials,
        TimeBased,
        Speed
    }

    public enum PresetType
    {
        PresetType_Coarse,
        PresetType_Low,
        PresetType_Standard,
        PresetType_Fine,
        PresetType_SuperFine
    }

    public enum ScanState
    {
        /// <summary>
        /// Idle is 0, the default value of a ScanState.
        /// </summary>
        Idle,
        Starting,
        Running,
        Suspending,
        Suspended,
        Resuming,
        Stopping
    }
}
