/*
 * Groups emergency lighting, fire and reserve loads under one localized heading. The three
 * subgroups are created with the object and added as children in the constructor, so the base
 * group's Calculate and IsVisible go through them. Clear empties all three.
 */
using System;
using System.Collections.Generic;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
	public sealed class PcEmergencyGroup : PcGroup
	{
		public PcEmergencyGroup()
		{
			Text = ElectricaCalcLocalizationDictionary.Авр_Осв__Пож__Резерв.GetLocalizedString();
			Children.Add(EmergencyLight);
			Children.Add(EmergencyFire);
			Children.Add(EmergencyReserve);
		}

		public SgEmergencyLight EmergencyLight { get; } = new SgEmergencyLight();

		public SgEmergencyFire EmergencyFire { get; } = new SgEmergencyFire();

		public SgEmergencyReserve EmergencyReserve { get; } = new SgEmergencyReserve();

		/// <summary>
		/// The reserve group is calculated as a subgroup but left out of the group total, so
		/// reserve load is not added.
		/// </summary>
		public override void Calculate(PhaseCountEnum poleCount)
		{
			base.Calculate(poleCount);

			var results = new List<PcResult> {EmergencyLight, EmergencyFire};

			// This calls the overload that takes a result list, not this override, so it does not
			// recurse. It totals only the light and fire results built above.
			Calculate(results, poleCount);
		}

		internal void Clear()
		{
			EmergencyLight.Clear();
			EmergencyFire.Clear();
			EmergencyReserve.Clear();
		}

		public override IEnumerable<Enum> Images => new List<Enum> {Prisarix.Electrica.Calc.Images.Emergency};
	}
}
