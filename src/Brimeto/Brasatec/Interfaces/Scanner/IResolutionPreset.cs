/*
 * A resolution chosen from PresetType levels, together with the sequence of levels it lists as
 * supported.
 */
using System.Collections.Generic;

namespace Brimeto.Brasatec.Interfaces.Scanner
{
    public interface IResolutionPreset : IScanResolution
    {
        PresetType PresetType { get; set; }
        IEnumerable<PresetType> ListSupportedPresetTypes { get; }
    }
}
