/*
 * Computes short-circuit currents over a tree of group-net items, carrying impedance down from the
 * supply toward each load. DoBefore adds the item's own device or cable impedance to the totals
 * its parent copied into its CalcData. It records a chain segment, passes the totals and a copy of
 * the chain to each child, and computes the item's currents. Shell fiders and consumers with
 * sub-fiders start nested iterators from the item's totals. DoAfter runs once the children have
 * results: in minimum mode it takes the smallest current of each kind from the children, extends
 * the minimum chain and writes results to consumer fiders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Kit;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using System.Diagnostics.CodeAnalysis;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.KzCurrent
{
	using CaeFider = Prisarix.CAE.CaeFider;

	internal sealed class ElGroupKzIterator:ElGroupIterator
	{
		#region Static members

		/// <summary>
		/// Shared with every nested shell and group iterator started from this one, so all of them
		/// use the same modes and coefficients.
		/// </summary>
		private readonly ElKzParameters _parameters;

		/// <summary>
		/// When true, CalculateThisKz uses LowerU1F and LowerU3F instead of the VoltageData
		/// defaults. Only CalculateKzShieldUnit sets it, on the nested iterators it creates for
		/// sub-fiders.
		/// </summary>
		public bool UseLowerU { get; set; }

		public double LowerU1F { get; set; }

		public double LowerU3F { get; set; }

		public ElGroupKzIterator(ElKzParameters parameters)
		{
			_parameters = parameters;
		}

		/// <summary>
		/// Returns 0 for items that add no resistance, the fider's active resistance for a
		/// CaeFider, and 1 for any other device.
		/// </summary>
		private static double GetActiveDeviceResistance(ElGroupDevice groupDev)
		{
			if (! groupDev.IsNetResistance)
				return 0d;

			if(groupDev.ItemObject is CaeFider fider)
				return fider.FiderActiveResistance;
			return 1d;
		}
		/// <summary>
		/// Same as the active variant, except that non-fider devices give 0.
		/// </summary>
		private static double GetReactiveDeviceResistance(ElGroupDevice groupDev)
		{
			if (!groupDev.IsNetResistance)
				return 0d;

			if (groupDev.ItemObject is CaeFider fider)
				return fider.FiderReactiveResistance;
			return 0d;
		}


		#endregion Static members

		#region Interface implementation

//_____________________________________________________________________
		protected override void DoBefore(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems)
		{
			// Stays null unless the item is a cable. When set, it becomes each child's InWire,
			// which CalcArcResistance later uses to find the insulation thickness.
			ElWire wire = null;
			ScsElKzResult kzResult = thisItem.CalcData;
			// Arc resistance is reset on every pass. DoAfter sets it later for the item where each
			// minimum occurs and then recomputes that item.
			kzResult.Ikz_min_1.Rarc = 0d;
			kzResult.Ikz_min_2.Rarc = 0d;
			kzResult.Ikz_min_3.Rarc = 0d;

			// DoAfter casts KzObject back to ElGroupNetItem to find which item produced each
			// minimum current.
			kzResult.KzObject = thisItem;

			IChainSegment item = null;
			if (thisItem.IsNetResistance)
			{
				// CalcData already holds the upstream totals copied by the parent, so this call
				// adds only the item's own share.
				item = HandleNetResistance(thisItem, prevItem, ref wire);
			}

			// Chains are kept only when a chain list was passed down. The segment goes into both
			// the running chain and a fresh minimum chain, which DoAfter completes. Segments with
			// zero resistance are left out.
			if (kzResult.ChainBefore != null)
			{
				kzResult.MinChainFromThis = new List<IChainSegment>();
				if(item != null && !item.IsZeroResistance())
				{
					kzResult.ChainBefore.Add(item);
					kzResult.MinChainFromThis.Add(item);
				}
			}

			foreach (ElGroupNetItem child in thisItem.Children)
			{
				if (wire != null)
					child.InWire = wire;

				// Each child gets its own copy of ChainBefore, so sibling branches never add
				// segments to the same list.
				child.CalcData.SetResistanceFrom(kzResult);
				if (kzResult.ChainBefore != null)
				{
					child.CalcData.ChainBefore = new List<IChainSegment>(kzResult.ChainBefore);
				}
			}
			// All three minimum slots start as this item's own result. DoAfter replaces them only
			// when a child has a smaller current.
			CalculateThisKz(thisItem.CalcData);
			thisItem.Min1KzData = thisItem.CalcData;
			thisItem.Min2KzData = thisItem.CalcData;
			thisItem.Min3KzData = thisItem.CalcData;

			CaeFider fider = thisItem.ItemObject as CaeFider;
			if (fider != null && fider.FiderType == FiderTypeEnum.SHELL)
			{
				// A shell fider continues the calculation through its shell, starting from this
				// item's totals and chain.
				ElShellKzIterator iter = new ElShellKzIterator(_parameters, thisItem.CalcData.ChainBefore);
				fider.KzResistUp.SetResistanceFrom(thisItem.CalcData);
				iter.DoPass(fider, null, upItems);
			}

			if (thisItem.ItemObject is ISubFidersConsumerObject consumer)
			{
				CalculateKzShieldUnit(consumer, thisItem.CalcData, upItems);
			}
		}

		private IChainSegment HandleNetResistance(ElGroupNetItem thisItem, ElGroupNetItem prevItem, ref ElWire wire)
		{
			ScsElKzResult scsKzResult = thisItem.CalcData;
			// Only a device below the root adds resistance. A device with no previous item adds
			// nothing. The same active value goes into Znull, Rkz_up and Rkz_up_0, and the same
			// reactive value into both X totals.
			if (thisItem is ElGroupDevice device && prevItem != null)
			{
				double activeReactive = GetActiveDeviceResistance(device);
				double reactiveResistance = GetReactiveDeviceResistance(device);

				scsKzResult.Znull += activeReactive;
				scsKzResult.Rkz_up += activeReactive;
				scsKzResult.Xkz_up += reactiveResistance;
				scsKzResult.Rkz_up_0 += activeReactive;
				scsKzResult.Xkz_up_0 += reactiveResistance;

				return new ChainSegment
				{
					Description = thisItem.Text,
					R1 = activeReactive,
					R0 = activeReactive,
					ZNull = activeReactive,
					X0 = reactiveResistance,
					X1 = reactiveResistance,
				};
			}

			// Cable values are per-unit-length figures multiplied by length and divided by the
			// number of parallel cables. The heating factor scales only the resistive parts (Zr,
			// R1, R0) and not X. For example, R1_Safe 0.5, length 100, 2 parallels and CkzHeat 1.5
			// give 0.5·100·1.5/2 = 37.5.
			if (thisItem is ElGroupCable groupCable && groupCable.WireCable != null)
			{
				wire = groupCable.WireCable;
				double length = groupCable.CableLength;
				double kProtection = 1d;
				double kCable = 1d;
				int parallelNumber = groupCable.ParallelCableNumber;
				if(parallelNumber > 1)
					kProtection /= parallelNumber;

				// Any mode other than SIMPLE_CALC leaves kCable at 1.
				switch(_parameters.WireHeatMode)
				{
					case ElWireHeatModeEnum.NO_HEAT:
						break;
					case ElWireHeatModeEnum.SIMPLE_CALC:
						kCable = _parameters.CkzHeat;
						break;
				}

				double resultZr = wire.Zr_Safe * length*kCable*kProtection;
				double resultActiveR = wire.R1_Safe * length*kCable*kProtection;
				double resultX1 = wire.X1_Safe * length*kProtection;
				double resultR0 = wire.R0_Safe * length*kCable*kProtection;
				double resultX0 = wire.X0_Safe * length*kProtection;

				scsKzResult.Znull += resultZr;
				scsKzResult.Rkz_up += resultActiveR;
				scsKzResult.Xkz_up += resultX1;
				scsKzResult.Rkz_up_0 += resultR0;
				scsKzResult.Xkz_up_0 += resultX0;
				
				return new WireChainSegment
				{
					CableLength = length,
					CablesCount = groupCable.CabelNumber,
					CableMarking = groupCable.Marking,
					Wire = wire,
					R1 = resultActiveR,
					R0 = resultR0,
					X0 = resultX0,
					X1 = resultX1,
					ZNull = resultZr,
				};
			}
			
			// Items that are neither a non-root device nor a cable with a wire add no segment.
			return null;
		}


		private void CalculateKzShieldUnit(ISubFidersConsumerObject subFidersConsumer, ScsElKzResult scsElKzResult, IList<object> upItems)
		{
			List<CaeFider> childrenFiders = subFidersConsumer.GetChildren<CaeFider>();			//фидера от одного потребителя
			ScsElKzResult subKzResult = new ScsElKzResult(scsElKzResult);		// данные для обработки фидеров - потребителей
			double acadSourceU = VoltageData.U220;

			switch (subFidersConsumer.PhaseCount)
			{
				case FiderConsts.PhaseCount1F:
					acadSourceU = VoltageData.U220;
					break;
				case FiderConsts.PhaseCount2F:
					acadSourceU = VoltageData.U380;
					break;
			}
			// Refers the upstream impedances to the consumer's output voltage by the squared
			// voltage ratio. For example, a DownVoltage of half the source voltage gives unitKu
			// 0.25, so every impedance is quartered. The source is U380 for PhaseCount2F and U220
			// otherwise.
			double unitKu = subFidersConsumer.DownVoltage * subFidersConsumer.DownVoltage / (acadSourceU * acadSourceU);

			subKzResult.Rkz_up *= unitKu;
			subKzResult.Rkz_up_0 *= unitKu;

			subKzResult.Xkz_up *= unitKu;
			subKzResult.Xkz_up_0 *= unitKu;

			subKzResult.Znull *= unitKu;

			foreach (CaeFider consumerFider in childrenFiders)
			{
				consumerFider.KzResistUp.SetResistanceFrom(subKzResult);

				// Every child fider receives the scaled totals. Only those with a group-net root
				// are iterated further.
				if (!(consumerFider.FiderGroupNet?.RootItem is ElGroupNetItem groupNetItem))
					continue;

				groupNetItem.CalcData.SetResistanceFrom(subKzResult);
				ElGroupKzIterator iterator = new ElGroupKzIterator(_parameters);
				iterator.UseLowerU = true;
				// The nested pass uses DownVoltage raised by 1.05. For PhaseCount2F, the
				// single-phase value is also divided by √3.
				switch (subFidersConsumer.PhaseCount)
				{
					case FiderConsts.PhaseCount1F:
						iterator.LowerU1F = subFidersConsumer.DownVoltage * 1.05;						// для ГОСТ расчета
						iterator.LowerU3F = subFidersConsumer.DownVoltage * 1.05;
						break;
					case FiderConsts.PhaseCount2F:
						iterator.LowerU1F = subFidersConsumer.DownVoltage * 1.05 / Math.Sqrt(3);			//для ГОСТ расчета
						iterator.LowerU3F = subFidersConsumer.DownVoltage * 1.05;
						break;
				}

				iterator.DoPass(groupNetItem, null, upItems);
			}
		}

		private double CalcArcResistance([MaybeNullAttribute] ElGroupNetItem item, ScsElKzCurrent scsElKzCurrent)
		{
			// The arc resistance depends on the insulation of the cable feeding the item. It
			// returns 0 when there is no such cable or the thickness is not positive.
			ElWire wire = item?.InWire;
			if (wire == null)
				return 0d;
			//расстояние между тремя жилами кабеля
			double distanceBetweenPhases = 2 * wire.IsolationThickness;
			if (distanceBetweenPhases <= 0d)
				return 0d;

			double ikz = Math.Pow(scsElKzCurrent.Ikz, 0.85d);
			double waterResistance = distanceBetweenPhases;
			//удельное сопротивление воды ρ = 20.4 Ом м.
			if (distanceBetweenPhases < 5)
				waterResistance = 4 * distanceBetweenPhases;
			// Above 50 the formula uses the distance itself. Otherwise the value from the exponent
			// below is used.
			if (distanceBetweenPhases > 50)
				return 16 * Math.Sqrt(waterResistance) / ikz;

			double coef = 1d;
			double scsZr = scsElKzCurrent.Zr;
			double scsZx = scsElKzCurrent.Zx;

			// The e^(−0.15·Zr/Zx) factor is applied only when Zx is not near zero. When Zx is near
			// zero, coef stays 1.
			if (! scsZx.EqualsWithEpsilon(0d, 1e-05))
			{
					
				coef = Math.Pow(Math.E, -0.15*scsZr/scsZx);
			}
			// Parsed as (distance/2)·coef. For example, thickness 1 gives distance 2; with coef 1,
			// lg = ln 1 = 0, 20.4^0 = 1, and the result is 16/Ikz^0.85.
			double lg = Math.Log(distanceBetweenPhases / 2 * coef);

			waterResistance = Math.Pow(20.4, lg);

			return 16 * Math.Sqrt(waterResistance) / ikz;
		}
		/// <summary>
		/// Ударноый ток КЗ
		/// </summary>
		public static void CalculateIShock(ScsElKzCurrent ikz, ScsElKzResult kzResult)
		{
			// tN is the time constant Zx/(Zr·2π·50) and stays 0 when Zr is not positive. The phase
			// angle then stays π/2, so kY is 1 and kP is 2, giving Ishock = 2√2·Ikz. With Zx = 0
			// and Zr > 0, the angle is 0 and kP is 1.
			double tN = 0d;
			if (ikz.Zr > 0)
			{
				tN = ikz.Zx / (ikz.Zr*2d*Math.PI * 50);
			}
			double angleFi = Math.PI / 2;	// по умолчанию построение идет фазой 0
			if (ikz.Zr > 0)	//если Zr = 0 то будет ошибка
			{
				angleFi = Math.Atan(ikz.Zx / ikz.Zr);
			}
			double tA = 1d / (2*50*Math.PI) * (Math.PI / 2+ angleFi);
			double kY = 1;
			if (tN > 0)
			{
				kY = Math.Pow(Math.E, -tA/tN);
			}
			double kP = 1d + Math.Sin(angleFi) * kY;

			kzResult.Ishock = Math.Sqrt(2d) * ikz.Ikz * kP;
			kzResult.KShock = kP;
		}

		/// <summary>
		/// Picks the supply voltages and calls the calculation that matches KzCalcMode. Any other
		/// mode leaves the result unchanged.
		/// </summary>
		public void CalculateThisKz(ScsElKzResult kzResult)
		{
			double kzU1 = VoltageData.UKz1;
			double kzU3 = VoltageData.Ukz3;

			if (UseLowerU)
			{
				kzU1 = LowerU1F;
				kzU3 = LowerU3F;
			}
			switch (_parameters.KzCalcMode)
			{
				case KzCalcModeEnum.PHASE_NULL_MODE:
					kzResult.CalculatePhaseNullIkz(_parameters.IsCalcMinMode, kzU1, kzU3);
					break;
				case KzCalcModeEnum.GOST_MODE:
					kzResult.CalculateGostIkz(_parameters.IsCalcMinMode, kzU1, kzU3);
					break;
			}

		}

		protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems)
		{
			List<IChainSegment> maxChain = null;
			// Children are compared only in minimum mode. In maximum mode each item keeps its own
			// result and its chain ends with itself.
			foreach (ElGroupNetItem child in thisItem.Children.OfType<ElGroupNetItem>())
			{
				if (_parameters.IsCalcMinMode)
				{
					// A child fider that is a protection device ends the chain with a segment for
					// that child, unless a chain has already been chosen. Its currents are never
					// compared.
					if (child.ItemObject is CaeFider childFider && childFider.IsKzProtectionDevice)
					{
						if (maxChain == null)
						{
							maxChain = new List<IChainSegment>()
							{
								new KzObjectChainSegment(child),
							};
						}
						continue;
					}

					// The chain follows only the single-phase minimum. It uses ≥ while the data
					// uses >, so on a tie the child's chain is taken but the stored data is kept.
					if(thisItem.Min1KzData.Ikz_min_1.Ikz >= child.Min1KzData.Ikz_min_1.Ikz)
						maxChain = child.CalcData.MinChainFromThis;
					if (thisItem.Min1KzData.Ikz_min_1.Ikz > child.Min1KzData.Ikz_min_1.Ikz)
						thisItem.Min1KzData = child.Min1KzData;

					if (thisItem.Min2KzData.Ikz_min_2.Ikz > child.Min2KzData.Ikz_min_2.Ikz)
						thisItem.Min2KzData = child.Min2KzData;

					if (thisItem.Min3KzData.Ikz_min_3.Ikz > child.Min3KzData.Ikz_min_3.Ikz)
						thisItem.Min3KzData = child.Min3KzData;
				}
			}

			// A leaf, or an item with no chosen child chain, ends its minimum chain with a segment
			// for itself.
			if (thisItem.CalcData.MinChainFromThis != null)
			{
				if (maxChain != null)
				{
					thisItem.CalcData.MinChainFromThis.AddRange(maxChain);
				}
				else
				{
					thisItem.CalcData.MinChainFromThis.Add(new KzObjectChainSegment(thisItem));
				}
			}


			CaeFider fider = thisItem.ItemObject as CaeFider;
			// Only consumer fiders receive final results. Fiders of any other type are left
			// unchanged here.
			if (fider != null && fider.FiderType == FiderTypeEnum.CONSUMER)
			{
				fider.CalcResult.KzResult.SetChainsFrom(thisItem.CalcData);

				if (_parameters.IsCalcMinMode)
				{
					// The arc resistance is computed at the item where each minimum occurs. That
					// item's currents are then recalculated so the fider gets values that include
					// the arc.
					thisItem.Min1KzData.Ikz_min_1.Rarc = CalcArcResistance(thisItem.Min1KzData.KzObject as ElGroupNetItem, thisItem.Min1KzData.Ikz_min_1);
					thisItem.Min2KzData.Ikz_min_2.Rarc = CalcArcResistance(thisItem.Min2KzData.KzObject as ElGroupNetItem, thisItem.Min2KzData.Ikz_min_2);
					thisItem.Min3KzData.Ikz_min_3.Rarc = CalcArcResistance(thisItem.Min3KzData.KzObject as ElGroupNetItem, thisItem.Min3KzData.Ikz_min_3);
					ElGroupNetItem groupNetItem = thisItem.Min1KzData.KzObject as ElGroupNetItem;
					CalculateThisKz(groupNetItem.CalcData);
					groupNetItem = thisItem.Min2KzData.KzObject as ElGroupNetItem;
					CalculateThisKz(groupNetItem.CalcData);
					groupNetItem = thisItem.Min3KzData.KzObject as ElGroupNetItem;
					CalculateThisKz(groupNetItem.CalcData);
					fider.CalcResult.KzResult.Ikz_min_1.SetIkzFrom(thisItem.Min1KzData.Ikz_min_1);
					fider.CalcResult.KzResult.Ikz_min_2.SetIkzFrom(thisItem.Min2KzData.Ikz_min_2);
					fider.CalcResult.KzResult.Ikz_min_3.SetIkzFrom(thisItem.Min3KzData.Ikz_min_3);
				}
				else
				{
					fider.CalcResult.KzResult.Ikz_max_1.SetIkzFrom(thisItem.CalcData.Ikz_max_1);
					fider.CalcResult.KzResult.Ikz_max_2.SetIkzFrom(thisItem.CalcData.Ikz_max_2);
					fider.CalcResult.KzResult.Ikz_max_3.SetIkzFrom(thisItem.CalcData.Ikz_max_3);
					// The shock current uses the single-phase maximum for PhaseCount1F and the
					// three-phase maximum for PhaseCount2F.
					switch (fider.PhaseCount)
					{
						case FiderConsts.PhaseCount1F:
							CalculateIShock(fider.CalcResult.KzResult.Ikz_max_1, fider.CalcResult.KzResult);
							break;
						case FiderConsts.PhaseCount2F:
							CalculateIShock(fider.CalcResult.KzResult.Ikz_max_3, fider.CalcResult.KzResult);
							break;
					}
				}
				// Maps PhaseCount1F to 1 and PhaseCount2F to 3. Any other phase count throws an
				// exception after the results above have already been written.
				switch (fider.PhaseCount)
				{
					case FiderConsts.PhaseCount1F:
						fider.CalcResult.KzResult.PhaseCount = 1;
						break;
					case FiderConsts.PhaseCount2F:
						fider.CalcResult.KzResult.PhaseCount = 3;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				fider.Modify();
				fider.CalcResultModify();
			}
		}

		#endregion Interface implementation
	}
}
