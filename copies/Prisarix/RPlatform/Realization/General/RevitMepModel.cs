/*
 * Wraps a host MEPModel and exposes its electrical systems as IElectricalSystem sequences. The two
 * base properties enumerate host sets lazily, wrapping each system in a new ElectricalSystem on
 * every enumeration. SupplyElectricalSystems derives its result from both, comparing by Id.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Electricity;
using Prisarix.RPlatform.Realization.Types.Electricity;

namespace Prisarix.RPlatform.Realization.General;

internal sealed class RevitMepModel : IRevitMepModel
{
    private readonly MEPModel _revitMepModel;

    internal RevitMepModel(MEPModel revitMepModel)
    {
        Guard.ThrowIf.Argument.IsNull(revitMepModel, nameof(revitMepModel));
        _revitMepModel = revitMepModel;
    }

    public IEnumerable<IElectricalSystem> AssignedElectricalSystems
    {
        get
        {
            // A null set from the host yields an empty sequence rather than an exception.
            ISet<Autodesk.Revit.DB.Electrical.ElectricalSystem>? assignedElectricalSystems = _revitMepModel.GetAssignedElectricalSystems();
            if (assignedElectricalSystems is not null)
                foreach (Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem in assignedElectricalSystems)
                {
                    yield return new ElectricalSystem(electricalSystem);
                }
        }
    }

    public IEnumerable<IElectricalSystem> SupplyElectricalSystems
    {
        get
        {
            // This is still a lazy query: each Contains call below re-enumerates
            // AssignedElectricalSystems and so calls the host again. Example: systems A, B and C
            // with B assigned yields A and C.
            IEnumerable<RevitElementId> assignedElectricalSystemsIds =
                AssignedElectricalSystems.Select(static s => s.Id);
            return ElectricalSystems.Where(s => !assignedElectricalSystemsIds.Contains(s.Id));
        }
    }

    public IEnumerable<IElectricalSystem> ElectricalSystems
    {
        get
        {
            ISet<Autodesk.Revit.DB.Electrical.ElectricalSystem>? electricalSystems = _revitMepModel.GetElectricalSystems();
            if (electricalSystems is not null)
                foreach (Autodesk.Revit.DB.Electrical.ElectricalSystem electricalSystem in electricalSystems)
                {
                    yield return new ElectricalSystem(electricalSystem);
                }
        }
    }
}
