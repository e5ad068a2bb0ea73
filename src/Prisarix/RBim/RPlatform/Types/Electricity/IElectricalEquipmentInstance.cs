/*
 * Typed electrical equipment family instance exposing the electrical systems it relates to as five
 * separate sequences.
 */
using Prisarix.RBim.RPlatform.General;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Revit Electrical Equipment Instance
    /// </summary>
    public interface IElectricalEquipmentInstance : ITypedRevitFamilyInstance
    {
        IEnumerable<IElectricalSystem> AssignedElectricalSystems { get; }
        IEnumerable<IElectricalSystem> SupplyElectricalSystems { get; }
        IEnumerable<IElectricalSystem> ElectricalSystems { get; }

        /// <summary>
        /// These are plain enumerables that may be produced lazily; materialize one before
        /// enumerating it more than once.
        /// </summary>
        IEnumerable<IElectricalSystem> PowerElectricalSystems { get; }

        IEnumerable<IElectricalSystem> PowerAssignedElectricalSystems { get; }
    }
}
