/*
 * Turns one resistance-path item into a flat list of short-circuit report rows. BuildRecords
 * writes a heading row for the shell. Then, for each feeder description, it writes the wire rows,
 * an arc row, any leftover labels and the minimum/maximum current rows, and it ends with an empty
 * row. A per-feeder queue of labels (the feeder label, then an optional description) is shared by
 * the row methods: each row takes the next label as its Name while any remain. The calculation
 * mode decides which resistance and current columns are filled.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Electrica.Module.ResistancePaths;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
	[Component]
	public sealed class ElShortCircuitCurrentRecordsBuilder : IElShortCircuitCurrentRecordsBuilder
	{
		/// <summary>
		/// Prefix is a const, so it is usable here even though it is declared below. The update
		/// command appends this exact text and the rows filter stops at it, so the text must match
		/// in both places.
		/// </summary>
		public static readonly string Footer = $"{Prefix}{ElectricaAddInLocalizationDictionary.ЭлементыЦепиПомеченныеЭтимСимволомУчитываются.GetLocalizedString()}";
		private const string Prefix = "  * ";

		public IReadOnlyList<ElShortCircuitCurrentRecord> BuildRecords(ElResistanceItem item, KzCalcModeEnum mode)
		{
			var records = new List<ElShortCircuitCurrentRecord>();
		    // Comment and marking are joined by a space, with no leading space when the comment is
		    // empty: comment "Panel" and marking "A1" give "Panel A1", and an empty comment gives
		    // "A1".
		    records.Add( new ElShortCircuitCurrentRecord { Name = item.Shell.Comment + (string.IsNullOrEmpty(item.Shell.Comment) ? string.Empty : " ") + item.Shell.Marking });
			foreach (var fiderDescription in item.FiderDescriptions)
			{
				var namesBuffer = CreateNamesBuffer(fiderDescription);
				// Order matters: wire rows and then the arc row consume queued labels first. With
				// no wire rows and two labels, the arc row takes the first and the loop below
				// gives the second a row of its own, all before the current rows.
				AddWires(fiderDescription, records, mode, namesBuffer);
				AddArcResistance(fiderDescription.Fider, records, namesBuffer, mode);
				while (namesBuffer.Count != 0)
				{
					records.Add(new ElShortCircuitCurrentRecord { Name = namesBuffer.Dequeue() });
				}
				AddFiderCurrents(fiderDescription.Fider, records, mode);
			}
			// A trailing empty record separates this item from the next one in the combined
			// report.
			records.Add(new ElShortCircuitCurrentRecord());
			return records;
		}

		private static Queue<string> CreateNamesBuffer(ElFiderDescription fiderDescription)
		{
            var result = new Queue<string>();
			result.Enqueue(fiderDescription.Fider.Label);

			// Only the last chain segment is examined; when it is a KZ segment, its description
			// becomes the second label.
			var lastKzSegment = fiderDescription.Chain.LastOrDefault()?.Data as KzObjectChainSegment;

			var description = lastKzSegment?.Description;
			// When that segment's feeder item is this very feeder, the localized reserve text
			// replaces the description.
			if (lastKzSegment != null && lastKzSegment.FiderItem == fiderDescription.Fider)
			{
				description = ElectricaAddInLocalizationDictionary.Резерв.GetLocalizedString();
			}
			if (string.IsNullOrEmpty(description) == false)
			{
				result.Enqueue(description);
			}
			return result;
		}

		private static void AddFiderCurrents([NotNull] ICaeFider fider, [NotNull] ICollection<ElShortCircuitCurrentRecord> records, KzCalcModeEnum mode)
		{
			var result = fider.CalcResult.KzResult;

			var shortCircuitMinPhase1 = result.Ikz_min_1.Ikz;
			// The second and third currents are reported only when PhaseCount is PhaseCount2; for
			// any other count they stay null and their columns stay empty.
			var shortCircuitMinPhase2 = fider.PhaseCount != DbFider.PhaseCountEnum.PhaseCount2 ? (double?)null : result.Ikz_min_2.Ikz;
			var shortCircuitMinPhase3 = fider.PhaseCount != DbFider.PhaseCountEnum.PhaseCount2 ? (double?)null : result.Ikz_min_3.Ikz;

			var shortCircuitMaxPhase1 = result.Ikz_max_1.Ikz;
			var shortCircuitMaxPhase2 = fider.PhaseCount != DbFider.PhaseCountEnum.PhaseCount2 ? (double?)null : result.Ikz_max_2.Ikz;
			var shortCircuitMaxPhase3 = fider.PhaseCount != DbFider.PhaseCountEnum.PhaseCount2 ? (double?)null : result.Ikz_max_3.Ikz;

			if (mode == KzCalcModeEnum.Regular)
			{
				// In Regular mode the minimum row's resistances include the arc resistance of the
				// first case, e.g. Rkz_up 0.10 and Rarc 0.02 give R1 0.12.
				var r01 = result.Ikz_min_1.Rkz_up_0 + result.Ikz_min_1.Rarc;
				var r11 = result.Ikz_min_1.Rkz_up + result.Ikz_min_1.Rarc;
				var x01 = result.Ikz_min_1.Xkz_up_0;
				var x11 = result.Ikz_min_1.Xkz_up;

				var minimumCircuit = new ElShortCircuitCurrentRecord
				{
					Name = ElectricaAddInLocalizationDictionary.МинимальныйТКЗ.GetLocalizedString(),
					IKZ1 = shortCircuitMinPhase1.MakeArray(),
					IKZ2 = shortCircuitMinPhase2.MakeArray(),
					IKZ3 = shortCircuitMinPhase3.MakeArray(),
					R0 = r01.MakeArray(),
					R1 = r11.MakeArray(),
					X0 = x01.MakeArray(),
					X1 = x11.MakeArray(),
					IkzUd = null,
					Kud = null
				};

				if (fider.PhaseCount == DbFider.PhaseCountEnum.PhaseCount2)
				{
					// With PhaseCount2 and a non-zero arc resistance in any case, each column
					// becomes a three-slot array, one slot per case. R1 and X1 fill all three
					// slots, R0 and X0 only the first, and each IKZ column only its own slot, so
					// the currents sit on a diagonal. The second case adds half its arc
					// resistance.
					if (result.Ikz_min_1.Rarc.NotZero() || result.Ikz_min_2.Rarc.NotZero() || result.Ikz_min_3.Rarc.NotZero())
					{
						minimumCircuit.R1 = ArrayMaker.MakeArray(new double?[] { r11, result.Ikz_min_2.Rkz_up + result.Ikz_min_2.Rarc / 2, result.Ikz_min_3.Rkz_up + result.Ikz_min_3.Rarc });
						minimumCircuit.X1 = ArrayMaker.MakeArray(new double?[] { x11, result.Ikz_min_2.Xkz_up, result.Ikz_min_3.Xkz_up });
						minimumCircuit.R0 = ArrayMaker.MakeArray(new double?[] { r01, null, null });
						minimumCircuit.X0 = ArrayMaker.MakeArray(new double?[] { x01, null, null });
						minimumCircuit.IKZ1 = ArrayMaker.MakeArray(new double?[] { shortCircuitMinPhase1, null, null });
						minimumCircuit.IKZ2 = ArrayMaker.MakeArray(new double?[] { null, shortCircuitMinPhase2, null });
						minimumCircuit.IKZ3 = ArrayMaker.MakeArray(new double?[] { null, null, shortCircuitMinPhase3 });
					}
				}

				// The maximum row carries no arc resistance and is the only row filled with shock
				// current and shock factor.
				var maximumCircuit = new ElShortCircuitCurrentRecord
				{
					Name = ElectricaAddInLocalizationDictionary.МаксимальныйТКЗ.GetLocalizedString(),
					IKZ1 = shortCircuitMaxPhase1.MakeArray(),
					IKZ2 = shortCircuitMaxPhase2.MakeArray(),
					IKZ3 = shortCircuitMaxPhase3.MakeArray(),
					R0 = result.Ikz_max_1.Rkz_up_0.MakeArray(),
					R1 = result.Ikz_max_1.Rkz_up.MakeArray(),
					X0 = result.Ikz_max_1.Xkz_up_0.MakeArray(),
					X1 = result.Ikz_max_1.Xkz_up.MakeArray(),
					IkzUd = result.Ishock.MakeArray(),
					Kud = result.KShock.MakeArray()
				};

				records.Add(minimumCircuit);
				records.Add(maximumCircuit);
			}
			else if (mode == KzCalcModeEnum.AngleSpline)
			{
				// AngleSpline fills only IKZ1 and R1, and the R1 column holds Znull, plus the arc
				// resistance for the minimum row.
				var minimumCircuit = new ElShortCircuitCurrentRecord
				{
					Name = ElectricaAddInLocalizationDictionary.МинимальныйТКЗ.GetLocalizedString(),
					IKZ1 = shortCircuitMinPhase1.MakeArray(),
					IKZ2 = null,
					IKZ3 = null,
					R1 = (result.Ikz_min_1.Znull + result.Ikz_min_1.Rarc).MakeArray(),
					IkzUd = null,
					Kud = null
				};

				var maximumCircuit = new ElShortCircuitCurrentRecord
				{
					Name = ElectricaAddInLocalizationDictionary.МаксимальныйТКЗ.GetLocalizedString(),
					IKZ1 = shortCircuitMaxPhase1.MakeArray(),
					IKZ2 = null,
					IKZ3 = null,
					R1 = result.Ikz_max_1.Znull.MakeArray(),
					IkzUd = result.Ishock.MakeArray(),
					Kud = result.KShock.MakeArray()
				};

				records.Add(minimumCircuit);
				records.Add(maximumCircuit);
			}
		}

		[NotNull]
		private static void AddArcResistance(ICaeFider fider, ICollection<ElShortCircuitCurrentRecord> records, Queue<string> namesBuffer, KzCalcModeEnum mode)
		{
			var result = fider.CalcResult.KzResult;

			// The arc row takes the next queued label, if any, and its element name carries the
			// Prefix marker.
			var arc = new ElShortCircuitCurrentRecord
			{
				Name = namesBuffer.Count > 0 ? namesBuffer.Dequeue() : null,
				ElementName = Prefix + ElectricaAddInLocalizationDictionary.ЭлектрическаяДуга.GetLocalizedString()
			};

			// A single-value arc row is used in AngleSpline, for phase count ONE, or when all
			// three arc resistances are zero. Otherwise R1 holds all three cases, R0 only the
			// first, and X1/X0 are left unset.
			if (mode == KzCalcModeEnum.AngleSpline)
			{
				arc.R1 = result.Ikz_min_1.Rarc.MakeArray();
				arc.R0 = result.Ikz_min_1.Rarc.MakeArray();
				arc.X1 = null;
				arc.X0 = null;
			}
			else
			{
				if (fider.PhaseCount == DbFider.PhaseCountEnum.ONE)
				{
					arc.R1 = result.Ikz_min_1.Rarc.MakeArray();
					arc.R0 = result.Ikz_min_1.Rarc.MakeArray();
					arc.X1 = null;
					arc.X0 = null;
				}
				else
				{
					if (result.Ikz_min_1.Rarc.IsZero() && result.Ikz_min_2.Rarc.IsZero() && result.Ikz_min_3.Rarc.IsZero())
					{
						arc.R1 = result.Ikz_min_1.Rarc.MakeArray();
						arc.R0 = result.Ikz_min_1.Rarc.MakeArray();
						arc.X1 = null;
						arc.X0 = null;
					}
					else
					{
						arc.R1 = ArrayMaker.MakeArray(new double?[] { result.Ikz_min_1.Rarc, result.Ikz_min_2.Rarc, result.Ikz_min_3.Rarc });
						arc.R0 = ArrayMaker.MakeArray(new double?[] { result.Ikz_min_1.Rarc, null, null });
					}
				}
			}

			records.Add(arc);
		}

		private static void AddWires([NotNull] ElFiderDescription fiderDescription, [NotNull] ICollection<ElShortCircuitCurrentRecord> records, KzCalcModeEnum mode, Queue<string> namesBuffer)
		{
			// Consecutive wire segments that can be collapsed are merged into one row, and KZ
			// segments are skipped without breaking a run. The pending merged segment is flushed
			// when a non-collapsible segment arrives, and once more after the loop.
			ChainSegmentWithLevel lastWireSegment = null;
			foreach (var chainSegmentWithLevel in fiderDescription.Chain)
			{
				if (chainSegmentWithLevel.Data is KzObjectChainSegment)
				{
					continue;
				}
				if (chainSegmentWithLevel.Data.CanBeCollapsedWith(lastWireSegment?.Data))
				{
					// For the first wire segment the check receives null; the guard throws if a
					// segment claims it can be collapsed with nothing.
					Guard.ThrowIf.Variable.IsNull(lastWireSegment, nameof(lastWireSegment));

					// The merged segment keeps the down-system flag of the first segment in the
					// run.
					lastWireSegment = new ChainSegmentWithLevel
					{
						IsDownSystem = lastWireSegment.IsDownSystem,
						Data = lastWireSegment.Data.CollapseWith(chainSegmentWithLevel.Data)
					};
				}
				else
				{
					// On the first wire segment, lastWireSegment is still null, which
					// AddSegmentToList ignores.
					AddSegmentToList(lastWireSegment, records, mode, namesBuffer);
					lastWireSegment = chainSegmentWithLevel;
				}
			}
			AddSegmentToList(lastWireSegment, records, mode, namesBuffer);
		}

		private static void AddSegmentToList(ChainSegmentWithLevel segment, ICollection<ElShortCircuitCurrentRecord> records, KzCalcModeEnum mode, Queue<string> namesBuffer)
		{
			// Null arrives on the first flush and when the chain holds no wire segments at all.
			if (segment == null) return;

			// Modes other than AngleSpline and Regular add no row for the segment.
			switch (mode)
			{
				case KzCalcModeEnum.AngleSpline:
					records.Add(new ElShortCircuitCurrentRecord
					{
						Name = namesBuffer.Count > 0 ? namesBuffer.Dequeue() : null,
						ElementName = GetElementName(segment),
						R1 = segment.Data.ZNull.MakeArray()
					});
					break;
				case KzCalcModeEnum.Regular:
					records.Add(new ElShortCircuitCurrentRecord
					{
						Name = namesBuffer.Count > 0 ? namesBuffer.Dequeue() : null,
						ElementName = GetElementName(segment),
						R1 = segment.Data.R1.MakeArray(),
						R0 = segment.Data.R0.MakeArray(),
						X1 = segment.Data.X1.MakeArray(),
						X0 = segment.Data.X0.MakeArray()
					});
					break;
			}
		}

		private static string GetElementName(ChainSegmentWithLevel segmentWithLevel)
		{
			// Down-system segments get the Prefix marker before their description, so the name
			// reads "  * " followed by the description.
			var downSystemMarker = string.Empty;
			if (segmentWithLevel.IsDownSystem)
			{
				downSystemMarker = Prefix;
			}
			return $"{downSystemMarker}{segmentWithLevel.Data.Description}";
		}
	}
}
