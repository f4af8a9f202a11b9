/*
 * Specializes the angular resolution for preset-based scanning, translating preset levels between
 * the interface enum and the proxy enum through a one-to-one table. The preset type and the
 * supported list are read from and written to the proxy on each access, and the resolution type is
 * fixed at PresetAngles. Equality also requires the same resolution type and preset before
 * deferring to the inherited comparison.
 */
using System;
using System.Collections.Generic;
using Brimeto.Brasatec.DriverCommon;
using Brimeto.Brasatec.Interfaces.Scanner;
using Brimeto.Brasatec.DriverProxy.Scanner.Wrapper;

namespace ScanParameters
{
	internal class PresetScanResolution : AngularResolution, IResolutionPreset, IScanResolution, IEquatable<IScanResolution>
	{
		/// <summary>
		/// Pairs each of the five interface presets with its proxy counterpart; lookups in both
		/// directions in this class go through this table.
		/// </summary>
		private class PresetTypeMap : MappingTable<PresetTypeMap, Brimeto.Brasatec.Interfaces.Scanner.PresetType, PresetTypeProxy>
		{
			protected override void Fill()
			{
				Add(PresetType.PresetType_Coarse, PresetTypeProxy.PresetType_Coarse);
				Add(PresetType.PresetType_Low, PresetTypeProxy.PresetType_Low);
				Add(PresetType.PresetType_Standard, PresetTypeProxy.PresetType_Standard);
				Add(PresetType.PresetType_Fine, PresetTypeProxy.PresetType_Fine);
				Add(PresetType.PresetType_SuperFine, PresetTypeProxy.PresetType_SuperFine);
			}
		}

		public PresetScanResolution(IScanResolutionProxy kq)
			: base(kq)
		{
		}

		public IEnumerable<Brimeto.Brasatec.Interfaces.Scanner.PresetType> ListSupportedPresetTypes
		{
			get
			{
				// Being an iterator, this queries the proxy only when the sequence is enumerated,
				// and again on each new enumeration.
				foreach (PresetTypeProxy current in PresetProxy.listSupportedPresetTypes())
				{
					yield return MappingTable<PresetScanResolution.PresetTypeMap, Brimeto.Brasatec.Interfaces.Scanner.PresetType, PresetTypeProxy>.Map.MapValueToKey(current);
				}
			}
		}

		private IResolutionPresetProxy PresetProxy => IScanResolutionProxy.getResolutionPreset(ProxyObject);

		public Brimeto.Brasatec.Interfaces.Scanner.PresetType PresetType
		{
			get
			{
				return MappingTable<PresetScanResolution.PresetTypeMap, Brimeto.Brasatec.Interfaces.Scanner.PresetType, PresetTypeProxy>.Map.MapValueToKey(this.PresetProxy.getPresetType());
			}
			set
			{
				this.PresetProxy.setPresetType(MappingTable<PresetScanResolution.PresetTypeMap, Brimeto.Brasatec.Interfaces.Scanner.PresetType, PresetTypeProxy>.Map.MapKeyToValue(value));
			}
		}

		public override global::Brimeto.Brasatec.Interfaces.Scanner.ResolutionType ResolutionType => global::Brimeto.Brasatec.Interfaces.Scanner.ResolutionType.PresetAngles;

		bool IEquatable<IScanResolution>.Equals(IScanResolution other)
		{
			// The cheap type check comes first; then the other object must be a preset at the same
			// level before the inherited comparison decides.
			if (other.ResolutionType != ResolutionType)
			{
				return false;
			}
			if (!(other is IResolutionPreset) || (other as IResolutionPreset).PresetType != PresetType)
			{
				return false;
			}
			return base.Equals(other);
		}
	}
}
