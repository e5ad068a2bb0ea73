using Prisarix.RBim.RPlatform.General;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Electricity;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Revit Electrical System
    /// </summary>
    public interface IElectricalSystem : ITypedRevitElement
    {
        /// <summary>
        /// Family instances
        /// </summary>
        IEnumerable<IRevitFamilyInstance> Elements { get; }
        /// <summary>
        /// Ground conductors number
        /// </summary>
        Count GroundConductorsNumber { get; }
        /// <summary>
        /// Neutral conductors number
        /// </summary>
        Count NeutralConductorsNumber { get; }
        /// <summary>
        /// Hot conductors number
        /// </summary>
        Count HotConductorsNumber { get; }
        /// <summary>
        /// Runs number
        /// </summary>
        Count RunsNumber { get; }
        /// <summary>
        /// Wire size string
        /// </summary>
        string WireSizeString { get; }
        /// <summary>
        /// Balanced load
        /// </summary>
        bool BalancedLoad { get; }
        /// <summary>
        /// Power factor kept as an Efficiency, a ratio between true and apparent load. For example,
        /// a true load of 800 W on an apparent load of 1000 VA gives a power factor of 0.8. The
        /// phase properties below split the totals per phase, and the true and apparent values go
        /// together. Rating is a plain double with no unit type.
        /// </summary>
        Efficiency PowerFactor { get; }
        /// <summary>
        /// Voltage drop
        /// </summary>
        Voltage VoltageDrop { get; }
        /// <summary>
        /// True current phase C
        /// </summary>
        Current TrueCurrentPhaseC { get; }
        /// <summary>
        /// True current phase B
        /// </summary>
        Current TrueCurrentPhaseB { get; }
        /// <summary>
        /// True current phase A
        /// </summary>
        Current TrueCurrentPhaseA { get; }
        /// <summary>
        /// True current
        /// </summary>
        Current TrueCurrent { get; }
        /// <summary>
        /// True load phase C
        /// </summary>
        Power TrueLoadPhaseC { get; }
        /// <summary>
        /// True load phase B
        /// </summary>
        Power TrueLoadPhaseB { get; }
        /// <summary>
        /// True load phase A
        /// </summary>
        Power TrueLoadPhaseA { get; }
        /// <summary>
        /// True load
        /// </summary>
        Power TrueLoad { get; }
        /// <summary>
        /// Apparent current phase C
        /// </summary>
        Current ApparentCurrentPhaseC { get; }
        /// <summary>
        /// Apparent current phase B
        /// </summary>
        Current ApparentCurrentPhaseB { get; }
        /// <summary>
        /// Apparent current phase A
        /// </summary>
        Current ApparentCurrentPhaseA { get; }
        /// <summary>
        /// Apparent current
        /// </summary>
        Current ApparentCurrent { get; }
        /// <summary>
        /// Apparent load phase C
        /// </summary>
        ApparentPower ApparentLoadPhaseC { get; }
        /// <summary>
        /// Apparent load phase B
        /// </summary>
        ApparentPower ApparentLoadPhaseB { get; }
        /// <summary>
        /// Apparent load phase A
        /// </summary>
        ApparentPower ApparentLoadPhaseA { get; }
        /// <summary>
        /// Apparent load
        /// </summary>
        ApparentPower ApparentLoad { get; }
        /// <summary>
        /// Voltage
        /// </summary>
        Voltage Voltage { get; }
        /// <summary>
        /// Rating
        /// </summary>
        double Rating { get; }
        /// <summary>
        /// Start slot
        /// </summary>
        int StartSlot { get; }
        /// <summary>
        /// Poles number
        /// </summary>
        Count PolesNumber { get; }
        /// <summary>
        /// Load classifications
        /// </summary>
        string LoadClassifications { get; }
        /// <summary>
        /// Length
        /// </summary>
        Distance Length { get; }
        /// <summary>
        /// System type
        /// </summary>
        ElectricalSystemType SystemType { get; }
        /// <summary>
        /// Is power
        /// </summary>
        bool IsPower { get; }
        /// <summary>
        /// Panel name
        /// </summary>
        string PanelName { get; }
        /// <summary>
        /// Load name
        /// </summary>
        string LoadName { get; }
        /// <summary>
        /// Circuit number
        /// </summary>
        string CircuitNumber { get; }
        /// <summary>
        /// Phase
        /// </summary>
        string Phase { get; }
        /// <summary>
        /// Base equipment
        /// </summary>
        IRevitFamilyInstance BaseEquipment { get; }
        /// <summary>
        /// Current wire
        /// </summary>
        IWireSize CurrentWire { get; }
        /// <summary>
        /// Neutral wire
        /// </summary>
        IWireSize NeutralWire { get; }
        /// <summary>
        /// Ground wire
        /// </summary>
        IWireSize GroundWire { get; }
        /// <summary>
        /// Wire mark
        /// </summary>
        string WireMark { get; }
    }
}
