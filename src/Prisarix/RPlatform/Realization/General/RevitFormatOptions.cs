/*
 * Adapts a Revit FormatOptions to IRevitFormatOptions by forwarding every property read and write
 * to the wrapped object, so changes go straight into it. Enum properties cast numeric values
 * between project enums and Revit enums. This relies on both enums sharing underlying values. A
 * value with no counterpart passes through as an undefined enum value instead of failing.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Описывает настройки формата измерения
	/// </summary>
	internal sealed class RevitFormatOptions : IRevitFormatOptions
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RevitFormatOptions"/> class
		/// </summary>
		/// <param name="formatOptions">Объект типа<see cref="FormatOptions" /></param>
		public RevitFormatOptions(FormatOptions formatOptions)
		{
			// No null check is done here; with null, every property access throws
			// NullReferenceException.
			FormatOptions = formatOptions;
		}

		#endregion

		#region Properties

		internal FormatOptions FormatOptions { get; }

		#endregion

		#region IRevitFormatOptions Members

		public bool UseDefault
		{
			get => FormatOptions.UseDefault;
			set => FormatOptions.UseDefault = value;
		}

		public RevitRoundingMethod RoundingMethod
		{
			// The cast maps by numeric value, not by member name.
			get => (RevitRoundingMethod)FormatOptions.RoundingMethod;
			set => FormatOptions.RoundingMethod = (RoundingMethod)value;
		}

		public double Accuracy
		{
			get => FormatOptions.Accuracy;
			set => FormatOptions.Accuracy = value;
		}

		public RevitDisplayUnitType DisplayUnits
		{
			get => (RevitDisplayUnitType)FormatOptions.DisplayUnits;
			set => FormatOptions.DisplayUnits = (DisplayUnitType)value;
		}

		public RevitUnitSymbolType UnitSymbolType
		{
			get => (RevitUnitSymbolType)FormatOptions.UnitSymbol;
			set => FormatOptions.UnitSymbol = (UnitSymbolType)value;
		}

		#endregion
	}
}
