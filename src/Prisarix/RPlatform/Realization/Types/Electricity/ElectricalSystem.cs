/*
 * Adapts a Revit electrical circuit to IElectricalSystem. Scalar getters pass Revit values
 * through, converting them into value objects. Values with an area component are divided by the
 * square-feet-per-square-metre factor. Wire information is derived from WireSizeString.
 * GetWireSize takes the comma-separated entry for the hot, neutral or ground position and looks it
 * up in the wire type's size table. WireMark then groups equal sizes, summing their conductor
 * counts.
 */
namespace Prisarix.RPlatform.Realization.Types.Electricity
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Revit.DB.Electrical;
	using General;
	using Prisarix.Extensions;
	using RBim.RPlatform.General;
	using RBim.RPlatform.Types.Electricity;
	using ValueObjects.Common;
	using ValueObjects.Electricity;
	using Count = ValueObjects.Common.Count;
	using ElectricalSystemType = RBim.RPlatform.Types.Electricity.ElectricalSystemType;

	#region Class ElectricalSystem

	internal sealed class ElectricalSystem : RevitElement, RBim.RPlatform.Types.Electricity.IElectricalSystem
	{
		#region Static Fields

		/// <summary>
		/// Квадратных футов в квадратном метре.
		/// </summary>
		private const double SquareFeetInSquareMeters = 10.7639;

		#endregion Static Fields
		#region Fields

		private readonly Autodesk.Revit.DB.Electrical.ElectricalSystem _revitSystem;

		#endregion Fields
		#region Constructors

		public ElectricalSystem(Autodesk.Revit.DB.Electrical.ElectricalSystem revitSystem)
		    : base(revitSystem)
		{
			_revitSystem = revitSystem;
		}
#endregion Constructors
#region IElectricalSystem Members

		public IEnumerable<IRevitFamilyInstance> Elements
		{
			// Deferred: each enumeration makes new wrappers, and members that are not family
			// instances are skipped.
			get { return _revitSystem.Elements.OfType<Autodesk.Revit.DB.FamilyInstance>().Select(e => new RevitFamilyInstance(e)); }
		}
		public Count GroundConductorsNumber
		{
			get { return new Count((uint) _revitSystem.GroundConductorsNumber); }
		}
		public Count NeutralConductorsNumber
		{
			get { return new Count((uint) _revitSystem.NeutralConductorsNumber); }
		}
		public Count HotConductorsNumber
		{
			get { return new Count((uint) _revitSystem.HotConductorsNumber); }
		}
		public Count RunsNumber
		{
			get { return new Count((uint) _revitSystem.RunsNumber); }
		}
		public string WireSizeString
		{
			get { return _revitSystem.WireSizeString; }
		}

		public bool BalancedLoad
		{
			get { return _revitSystem.BalancedLoad; }
		}
		public Efficiency PowerFactor
		{
			get { return Efficiency.FromParts(_revitSystem.PowerFactor); }
		}
		public Voltage VoltageDrop
		{
			// For example, a raw value of 107.639 becomes 10 V after division by 10.7639. Current
			// values below are not divided.
			get { return Voltage.FromVolts(_revitSystem.VoltageDrop / SquareFeetInSquareMeters); }
		}
		public Current TrueCurrentPhaseC
		{
			get { return Current.FromAmperes(_revitSystem.TrueCurrentPhaseC); }
		}
		public Current TrueCurrentPhaseB
		{
			get { return Current.FromAmperes(_revitSystem.TrueCurrentPhaseB); }
		}
		public Current TrueCurrentPhaseA
		{
			get { return Current.FromAmperes(_revitSystem.TrueCurrentPhaseA); }
		}
		public Current TrueCurrent
		{
			get { return Current.FromAmperes(_revitSystem.TrueCurrent); }
		}
		public Power TrueLoadPhaseC
		{
			get { return Power.FromWatts(_revitSystem.TrueLoadPhaseC / SquareFeetInSquareMeters); }
		}
		public Power TrueLoadPhaseB
		{
			get { return Power.FromWatts(_revitSystem.TrueLoadPhaseB / SquareFeetInSquareMeters); }
		}
		public Power TrueLoadPhaseA
		{
			get { return Power.FromWatts(_revitSystem.TrueLoadPhaseA / SquareFeetInSquareMeters); }
		}
		public Power TrueLoad
		{
			get { return Power.FromWatts(_revitSystem.TrueLoad / SquareFeetInSquareMeters); }
		}
		public Current ApparentCurrentPhaseC
		{
			get { return Current.FromAmperes(_revitSystem.ApparentCurrentPhaseC); }
		}
		public Current ApparentCurrentPhaseB
		{
			get { return Current.FromAmperes(_revitSystem.ApparentCurrentPhaseB); }
		}
		public Current ApparentCurrentPhaseA
		{
			get { return Current.FromAmperes(_revitSystem.ApparentCurrentPhaseA); }
		}
		public Current ApparentCurrent
		{
			get { return Current.FromAmperes(_revitSystem.ApparentCurrent); }
		}
		public ApparentPower ApparentLoadPhaseC
		{
			get { return ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseC / SquareFeetInSquareMeters); }
		}
		public ApparentPower ApparentLoadPhaseB
		{
			get { return ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseB / SquareFeetInSquareMeters); }
		}
		public ApparentPower ApparentLoadPhaseA
		{
			get { return ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseA / SquareFeetInSquareMeters); }
		}
		public ApparentPower ApparentLoad
		{
			get { return ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoad / SquareFeetInSquareMeters); }
		}
		public Voltage Voltage
		{
			get { return Voltage.FromVolts(_revitSystem.Voltage / SquareFeetInSquareMeters); }
		}
		public double Rating
		{
			get { return _revitSystem.Rating; }
		}
		public int StartSlot
		{
			get { return _revitSystem.StartSlot; }
		}
		public Count PolesNumber
		{
			get { return new Count((uint) _revitSystem.PolesNumber); }
		}
		public string LoadClassifications
		{
			get { return _revitSystem.LoadClassifications; }
		}
		public Distance Length
		{
			get { return Distance.FromFt(_revitSystem.Length); }
		}

		#endregion IElectricalSystem Members

		#region ElectricalSystem Members

		public ElectricalSystemType SystemType
		{
			// The Revit enum is cast by numeric value to the platform enum.
			get { return (ElectricalSystemType) _revitSystem.SystemType; }
		}
		public bool IsPower
		{
			get
			{
				return SystemType == ElectricalSystemType.PowerCircuit ||
				       SystemType == ElectricalSystemType.PowerBalanced ||
				       SystemType == ElectricalSystemType.PowerUnBalanced;
			}
		}
		public string PanelName
		{
			get { return _revitSystem.PanelName; }
		}
		public string LoadName
		{
			get { return _revitSystem.LoadName; }
		}
		public string CircuitNumber
		{
			get { return _revitSystem.CircuitNumber; }
		}
		public string Phase
		{
			// Adds a letter for each phase whose apparent current is not zero. For example,
			// nonzero A and C currents give "AC", and no nonzero phase gives an empty string.
			get
			{
				string phase = string.Empty;
				if (!_revitSystem.ApparentCurrentPhaseA.IsZero())
				{
					phase += "A";
				}
				if (!_revitSystem.ApparentCurrentPhaseB.IsZero())
				{
					phase += "B";
				}
				if (!_revitSystem.ApparentCurrentPhaseC.IsZero())
				{
					phase += "C";
				}
				return phase;
			}
		}
		/// <summary>
		/// Takes the index-th comma-separated entry of WireSizeString, with 0 for hot, 1 for
		/// neutral and 2 for ground. It keeps the text after the first '#', or the whole entry if
		/// there is none, so "3-#12" yields "12". It then finds the WireSize with that name in the
		/// wire type's temperature rating. Any exception, such as a missing entry or a missing wire
		/// type, gives null.
		/// </summary>
		private IWireSize GetWireSize(int index)
		{
			try
			{
				var wireSizeName = _revitSystem.WireSizeString.Split(',')[index].Trim();
				var sizeName = wireSizeName.Substring(wireSizeName.IndexOf('#') + 1);
				var wireSize = _revitSystem.WireType.TemperatureRating.WireSizes
				                           .OfType<WireSize>()
				                           .FirstOrDefault(ws => ws.Size == sizeName);
				return wireSize == null ? null : new RevitWireSize(wireSize);
			}
			catch (Exception)
			{
				return null;
			}
		}
		public IWireSize CurrentWire
		{
			get { return GetWireSize(0); }
		}
		public IWireSize NeutralWire
		{
			get { return GetWireSize(1); }
		}
		public IWireSize GroundWire
		{
			get { return GetWireSize(2); }
		}
		public string WireMark
		{
			get
			{
				var currentWire = CurrentWire;
				var neutralWire = NeutralWire;
				var groundWire = GroundWire;
				// Keyed by IWireSize. Since RevitWireSize equality compares Size only, hot,
				// neutral and ground wires of the same size share one entry.
				var wireCounts = new Dictionary<IWireSize, uint>();
				if (currentWire != null)
				{
					wireCounts[currentWire] = HotConductorsNumber.Value;
				}
				if (neutralWire != null)
				{
					if (wireCounts.ContainsKey(neutralWire))
					{
						wireCounts[neutralWire] += NeutralConductorsNumber.Value;
					}
					else
					{
						wireCounts[neutralWire] = NeutralConductorsNumber.Value;
					}
				}
				if (groundWire != null)
				{
					if (wireCounts.ContainsKey(groundWire))
					{
						wireCounts[groundWire] += GroundConductorsNumber.Value;
					}
					else
					{
						wireCounts[groundWire] = GroundConductorsNumber.Value;
					}
				}
				// Each entry is written as count, x, size, followed by '+'. The trailing '+' is
				// then trimmed. For example, 2 hot and 1 neutral of size 12 plus 1 ground of size
				// 10 give entries "3x12" and "1x10" joined by '+'. With no resolvable sizes the
				// result is empty.
				return wireCounts.Aggregate(string.Empty,
				                            (current, sizeGroup) => current + string.Format("{0}x{1}+", sizeGroup.Value, sizeGroup.Key.Size))
				                 .TrimEnd('+');
			}
		}
		public IRevitFamilyInstance BaseEquipment
		{
			get
			{
				var baseEquipment = _revitSystem.BaseEquipment;
				// A circuit without base equipment reports null.
				return baseEquipment == null ? null : new RevitFamilyInstance(baseEquipment);
			}
		}

		#endregion ElectricalSystem Members
	}

	#endregion Class ElectricalSystem
}
