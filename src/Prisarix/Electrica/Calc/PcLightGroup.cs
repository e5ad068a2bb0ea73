/*
 * Holds the work lighting and work socket subgroups under a localized lighting heading. Both are
 * added as children in the constructor. Clear empties them, and Calculate totals the two after the
 * base pass.
 */
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
	public sealed class PcLightGroup : PcGroup
	{
		public PcLightGroup()
		{
			Text = ElsLocalizationDictionary.Осветительное_оборудование.GetLocalizedString();
			Children.Add(WorkLight);
			Children.Add(WorkSocket);
		}

		public SgWorkLight WorkLight { get; } = new SgWorkLight();

		public SgWorkSocket WorkSocket { get; } = new SgWorkSocket();

		internal void Clear()
		{
			WorkLight.Clear();
			WorkSocket.Clear();
		}

		/// <summary>
		/// Subgroups are calculated in the base call first, because the group total reads their
		/// results.
		/// </summary>
		public override void Calculate(PhaseCountEnum poleCount)
		{
			base.Calculate(poleCount);

			var results = new List<PcResult>();
			results.Add(WorkSocket);
			results.Add(WorkLight);

			// Both subgroups feed the total, unlike the emergency group, which leaves its reserve
			// out.
			Calculate(results, poleCount);
		}

		public override IEnumerable<Enum> Images => new List<Enum> {Prisarix.Electrica.Calc.Images.Lighting};
	}
}
