/*
 * Holds the separator and thread label used to mark parallel cables. Each value is kept in a field
 * and, on every set, is also copied into the static ScsSegmentCableThreadLabelGenerator.
 */
using System;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Kit.Localization;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica
{
	[Serializable]
	public class CableMarkSettingsContainer
	{
		private ScsSegmentCableSeparatorEnum _segmentCableSeparator;
		private ScsSegmentCableThreadLabelEnum _segmentCableThreadLabel;
		
		/// <summary>
		/// The fields start at the enums' default values, and nothing is copied to the generator
		/// until a setter or SetDefaultValues runs.
		/// </summary>
		public CableMarkSettingsContainer()
		{
		}

		public void SetDefaultValues()
		{
			SegmentCableSeparator = ScsSegmentCableSeparatorEnum.DOT;
			SegmentCableThreadLabel = ScsSegmentCableThreadLabelEnum.First;
		}

		#region Параллельные кабели

		[PropertyOrder(101)]
		[Property(Text = KitLocalizationDictionary.Символ__с__, Category = ElectricaCalcLocalizationDictionary.МаркировкаПараллельныхКабелей)]
		public ScsSegmentCableSeparatorEnum SegmentCableSeparator
		{
			get
			{
				// Returns the cached field, not the generator's value, so a change made directly
				// on the generator is not seen here.
				return _segmentCableSeparator;
			}

			set
			{
				_segmentCableSeparator = value;
				ScsSegmentCableThreadLabelGenerator.SegmentCableSeparator = value;
			}
		}

		[PropertyOrder(100)]
		[Property(Text = WireCommonLocalizationDictionary.Нить, Category = ElectricaCalcLocalizationDictionary.МаркировкаПараллельныхКабелей)]
		public ScsSegmentCableThreadLabelEnum SegmentCableThreadLabel
		{
			get
			{
				return _segmentCableThreadLabel;
			}

			set
			{
				_segmentCableThreadLabel = value;
				ScsSegmentCableThreadLabelGenerator.SegmentCableThreadLabel = value;
			}
		}
		#endregion Параллельные кабели
	}
}
