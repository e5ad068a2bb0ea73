/*
 * Holds the loaded net, the building model made from it and the current project, for serializing.
 * The constructor rejects null for each of them, so users can rely on all three being set.
 */
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Project;

namespace Prisarix.EBimTools;

public sealed class NetData
{
    public NetData(IAcadNet net, IBuildingModelBuilding model, CaeProject currentProject)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(currentProject, nameof(currentProject));
        Net = net;
        Model = model;
        CurrentProject = currentProject;
    }

    public IAcadNet Net { get; }
    public IBuildingModelBuilding Model { get; }
    public CaeProject CurrentProject { get; }
}
