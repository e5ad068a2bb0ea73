/*
 * Orders and converts transformer and switchboard shells. IShellExtension converts between a
 * three-phase short-circuit current and a reactive resistance with one shared formula, and
 * ShellConverter uses it to migrate stored shell data. FidersShellComparer puts shells before
 * other feeder items and passes shell pairs to ShellComparer. ShellComparer ranks transformers
 * first, then boards by distribution type, then by input type, then by a number-aware title
 * comparison.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
	public static class IShellExtension
	{
		/// <summary>
		/// Computes (lowVoltage·1000)² / (√3·current·hightVoltage·1000), rounded to three decimals.
		/// For example, current 10, hightVoltage 10 and lowVoltage 0.4 give 160000 / 173205.08 =
		/// 0.924. A near-zero current or high voltage returns 0 instead of dividing by zero.
		/// </summary>
		public static double ConvertCurrentToReactiveResistence([NotNull] this IShell shell, double current, double hightVoltage, double lowVoltage)
		{
			if (Math.Abs(current) < double.Epsilon || Math.Abs(hightVoltage) < double.Epsilon)
				return 0;
			return Math.Round(Math.Pow(lowVoltage *1000, 2)/ ((Math.Sqrt(3) * current) * hightVoltage * 1000), 3);
		}

		/// <summary>
		/// Uses the same formula with resistance in place of current, which works because the
		/// formula is symmetric in the two: resistance 0.924 with the same voltages gives back
		/// about 10.
		/// </summary>
		public static double ConvertReactiveResistenceToCurrent([NotNull] this IShell shell, double resistence, double hightVoltage, double lowVoltage)
		{
			if (Math.Abs(resistence) < double.Epsilon || Math.Abs(hightVoltage) < double.Epsilon)
				return 0;
			return Math.Round(Math.Pow(lowVoltage * 1000, 2) / ((Math.Sqrt(3)*resistence ) * hightVoltage*1000), 3);
		}
	}

	public sealed class FidersShellComparer : Comparer<IFidersShell>
	{
		public override int Compare(IFidersShell x, IFidersShell y)
		{
			// Either argument being null counts as equal. Shells sort before non-shells; two
			// shells go to ShellComparer, and two non-shells compare their titles with
			// StringNumberCompareHelper.
			if (x == null || y == null)
				return 0;
			if ((x is IShell) && (y is IShell))
				return _shellComparer.Compare(x as IShell, y as IShell);

			if (!(x is IShell) && (y is IShell))
				return 1;

			if ((x is IShell))
				return -1;

			return StringNumberCompareHelper.Compare(x.TitleName, y.TitleName);
		}

		private readonly ShellComparer _shellComparer = new ShellComparer();
	}

	public sealed class ShellComparer : Comparer<IShell>
	{
		public override int Compare(IShell x, IShell y)
		{
			// Transformers come first and are sorted by title among themselves. Other shells are
			// ranked by distribution type; supply boards are also compared by input type before
			// falling back to the title.
			if (x == null || y == null)
				return 0;
			if ((x is ElTransformer) && (y is ElTransformer))
				return StringNumberCompareHelper.Compare(x.TitleName, y.TitleName);

			if (!(x is ElTransformer) && (y is ElTransformer))
				return 1;

			if ((x is ElTransformer))
				return -1;

			var boardsDistributionTypesCompareResult = CompareBoardDistributionTypes(x.BoardDistributionType, y.BoardDistributionType);

			if (boardsDistributionTypesCompareResult == 0)
			{
				if (x.BoardDistributionType == BoardDistributionType.SUPPLY_BOARD)
				{
					var boardsInputTypesCompareResult = CompareBoardInputTypes(x.BoardInputType, y.BoardInputType);

					if (boardsInputTypesCompareResult != 0)
						return boardsInputTypesCompareResult;
				}

				return StringNumberCompareHelper.Compare(x.TitleName, y.TitleName);
			}

			return boardsDistributionTypesCompareResult;
		}

		/// <summary>
		/// Ranks SUPPLY_BOARD first, then NONE, then WORK_LIGHTNING_BOARD, then any other type.
		/// </summary>
		private int CompareBoardDistributionTypes(BoardDistributionType x, BoardDistributionType y)
		{
			if (x == y)
				return 0;

			if (x == BoardDistributionType.SUPPLY_BOARD)
				return -1;
			if (y == BoardDistributionType.SUPPLY_BOARD)
				return 1;
			if (x == BoardDistributionType.NONE)
				return -1;
			if (y == BoardDistributionType.NONE)
				return 1;
			if (x == BoardDistributionType.WORK_LIGHTNING_BOARD)
				return -1;
			return 1;
		}

		/// <summary>
		/// NONE and MAIN_BOARD_TRANSFORM rank equal to each other and ahead of every other input
		/// type.
		/// </summary>
		private int CompareBoardInputTypes(BoardInputType x, BoardInputType y)
		{
			if (x == y)
				return 0;

			if (x == BoardInputType.NONE
				&& y == BoardInputType.MAIN_BOARD_TRANSFORM) return 0;
			if (x == BoardInputType.MAIN_BOARD_TRANSFORM
				&& y == BoardInputType.NONE) return 0;

			return x == BoardInputType.NONE || x == BoardInputType.MAIN_BOARD_TRANSFORM ? -1 : 1;
		}
	}

	public sealed class ShellConverter : IShellConverter
	{
		[Obsolete]
		public void Convert(IShell shell)
		{
			ConvertOldTransformWire(shell);
			ConvertReactiveResistence(shell);
		}

		[Obsolete]
		private void ConvertReactiveResistence(IShell shell)
		{
			// Replaces a stored positive reactive resistance with the equivalent short-circuit
			// current, computed from the winding voltages.
			if (shell.ReactiveSystemUpResistance <= 0)
				return;
			shell.ThreePhaseShortCircuitCurrent = shell.ConvertReactiveResistenceToCurrent(shell.ReactiveSystemUpResistance,
																						   shell.RatedVoltageOfHvWinding,
																						   shell.RatedVoltageOfLvWinding);
			shell.ReactiveSystemUpResistance = -1;
			shell.SaveMe();
		}

		[Obsolete]
		private void ConvertOldTransformWire(IShell shell)
		{
			// Moves the single old wire id and length into a new WiresToTransformer entry.
			if (shell.UsingWireDbId <= 0)
				return;
			var wire = new ElWireWrapper { UsingWireDbId = shell.UsingWireDbId, Length = shell.LengthToTransformer };
			shell.WiresToTransformer.Add(wire);
			shell.UsingWireDbId = -1;
			shell.SaveMe();
		}
	}
}
