/*
 * Represents one cable run in a chain, keeping its length, resistances and reactances along with a
 * readable description. A run merges with a following run of the same cable, marking and count by
 * summing those values into a new segment.
 */
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply
{
	public sealed class WireChainSegment : IChainSegment
	{
		#region Реализация IChainSegment

		/// <summary>
		/// With marking W1 and 2 cables the text starts "W1; 2x", followed by the wire text, the
		/// length rounded by Round(2) and the localized metres unit; a single cable leaves out the
		/// count prefix.
		/// </summary>
		public string Description => $"{CableMarking}; {(CablesCount > 1 ? $"{CablesCount}x" : string.Empty)}{Wire}; {CableLength.Round(2)}{DataBaseLocalizationDictionary.WireMetersCable.GetLocalizedString()}";

		public double R0 { get; set; }
		public double R1 { get; set; }
		public double X0 { get; set; }
		public double X1 { get; set; }
		public double ZNull { get; set; }
		public DbWires.ElWire Wire { get; set; }
		public double CableLength { get; set; }
		public string CableMarking { get; set; }
		public int CablesCount { get; set; } = 1;

		public bool CanBeCollapsedWith(IChainSegment other)
		{
			if (!(other is WireChainSegment wireCollapsed))
				return false;
			// Runs merge only if they share the same wire object instance, cable count and
			// marking; lengths and impedances are allowed to differ.
			return ReferenceEquals(Wire, wireCollapsed.Wire) &&
				CablesCount == wireCollapsed.CablesCount &&
				CableMarking == wireCollapsed.CableMarking;
		}

		public IChainSegment CollapseWith(IChainSegment next)
		{
			// Returns a new segment and leaves both inputs unchanged. Values add up, so 10 m with
			// R1 0.5 plus 5 m with R1 0.25 gives 15 m and R1 0.75.
			if (!CanBeCollapsedWith(next))
				throw new System.ArgumentException($"{GetType()} can't be collapsed with {next.GetType()}");

			var otherWireSegment = next as WireChainSegment;
			// CanBeCollapsedWith has already confirmed the type, so this cast succeeds here.
			Guard.ThrowIf.Variable.IsNull(otherWireSegment, nameof(otherWireSegment));
			return new WireChainSegment
			{
				CableMarking = CableMarking,
				CablesCount = CablesCount,
				Wire = Wire,
				CableLength = CableLength + otherWireSegment.CableLength,
				R1 = R1 + otherWireSegment.R1,
				R0 = R0 + otherWireSegment.R0,
				X0 = X0 + otherWireSegment.X0,
				X1 = X1 + otherWireSegment.X1,
				ZNull = ZNull + otherWireSegment.ZNull,
			};
		}

		#endregion
	}
}
