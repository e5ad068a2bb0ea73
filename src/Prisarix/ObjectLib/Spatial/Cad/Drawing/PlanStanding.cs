/*
 * Reads a snapshot of one plan object's state by id. Complexes yield only a pose, and elements
 * yield a pose plus a sign stand built from the UGO name and height. Dead objects and other types
 * yield a Standing with neither.
 */
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Чтение состояния объектов плана для слежения через <see cref="IObjectDataAccessComponent"/>:
/// каждое чтение снимком, с освобождением по завершении.
/// </summary>
internal sealed class PlanStanding
{
    private readonly IObjectDataAccessComponent _objects;

    /// <summary>Создает чтение состояния из графики.</summary>
    public PlanStanding(IObjectDataAccessComponent objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        _objects = objects;
    }

    /// <summary>Состояние объекта по идентификатору.</summary>
    public Standing Of(GlobalId id)
    {
        // A dead object is reported with no pose or stand and its data is never opened.
        if (!_objects.IsObjectAlive(id))
            return new Standing(id, null, null);
        PlanPose pose;
        double   height;
        using (var data = _objects.GetObjectDataAccess(id))
        {
            switch (((IWoWorker)data.Wrapper).WoType)
            {
                case WiseObjectType.Complex:
                    return new Standing(id, PlanNode.PoseOf(data.WoComplex), null);
                case WiseObjectType.Element:
                    // Pose and height are read while the data access is open; the stand is built
                    // after it is disposed, and UgoOf queries the component again by id.
                    pose   = PlanSignNode.PoseOf(data.WoElement);
                    height = PlanSignNode.HeightOf(data.DsData);
                    break;
                default:
                    return new Standing(id, null, null);
            }
        }
        return new Standing(
            id,
            pose,
            new SignStand(PlanSignNode.UgoOf(_objects, id), height));
    }
}
