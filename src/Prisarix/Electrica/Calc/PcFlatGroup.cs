/*
 * Apartment lighting subgroup, visible only when it has children. Its calculation scope is a
 * GxFlatScope built from the regional coefficient passed to the constructor.
 */
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
	public sealed class PcFlatGroup : SgSubGroup
	{
		private readonly double _regionalCoefficient;

		public PcFlatGroup(double regionalCoefficient)
		{
			_regionalCoefficient = regionalCoefficient;
			Text = ElsLocalizationDictionary.Оборудование_квартирного_освещения.GetLocalizedString();
		}

		internal void Clear()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override IEnumerable<Enum> Images => new List<Enum> {Prisarix.Electrica.Calc.Images.Lighting};

		public override bool IsVisible => Children.Count > 0;

		/// <summary>
		/// Creates the scope from the stored regional coefficient, so each scope it makes uses the
		/// coefficient given at construction.
		/// </summary>
		protected override GxScope NewGxScope()
		{
			return new GxFlatScope(_regionalCoefficient);
		}
	}
}
