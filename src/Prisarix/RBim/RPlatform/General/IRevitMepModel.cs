/*
 * Exposes three sequences of electrical systems: the assigned ones, all of them, and the supply
 * ones.
 */
using Prisarix.RBim.RPlatform.Types.Electricity;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitMepModel
    {
        IEnumerable<IElectricalSystem> AssignedElectricalSystems { get; }
        IEnumerable<IElectricalSystem> ElectricalSystems { get; }
        IEnumerable<IElectricalSystem> SupplyElectricalSystems { get; }
    }
}
