/*
 * Estimates a cable length between two plan nodes. Between first takes the straight estimate
 * between the ends that the sheets give for the two nodes, and returns null if either end or that
 * estimate is missing. It tries a path estimate only when both nodes are on known floors that are
 * the same, or that a riser in the first node's building joins. If no path segment is found, it
 * falls back to the straight value.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.PathEstimation;

namespace Prisarix.ASU.AddIn.Cables;

internal sealed class CableEstimates
{
    private readonly IAcadNet _net;
    private readonly CableSheets _sheets;

    public CableEstimates(IAcadNet net, CableSheets sheets)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(sheets);

        _net = net;
        _sheets = sheets;
    }

    public double? Between(IPlanNode from, IPlanNode to)
    {
        Guard.ThrowIf.Argument.IsNull(from);
        Guard.ThrowIf.Argument.IsNull(to);

        // Three cases: no end or no straight estimate gives null; an unknown floor or floors with
        // no joining riser gives the straight value; otherwise the code goes on to the path
        // estimate.
        if (_sheets.EndOf(from.Key) is { } x && _sheets.EndOf(to.Key) is { } y && x.EstimateTo(y) is { } straight)
        {
            var fromFloor = FloorOf(from);
            var toFloor = FloorOf(to);

            // Only the first floor's building is searched for risers.
            if (fromFloor is null || toFloor is null || (fromFloor.AcId != toFloor.AcId && !RiserJoins(fromFloor.BuildingIndex, fromFloor.AcId, toFloor.AcId)))
            {
                return straight;
            }
        }
        else
        {
            return null;
        }

        // Passed by reference and starts at 0; any value the calculator writes back is not used.
        var building = 0;

        // Falls back to the straight value when no segment is found.
        return PathEstimationCalculator.GetEstimatedPathSegment(ref building, string.Empty, from, to)?.Length ?? straight;
    }

    private static IBuildingModelFloorContour? FloorOf(IAreaObject sign)
    {
        // The as cast gives null when the contour is not a building model floor, and Between then
        // returns the straight value.
        return sign.GetContour<IScsFloorContour>() as IBuildingModelFloorContour;
    }

    private bool RiserJoins(int building, GlobalId fromFloor, GlobalId toFloor)
    {
        // True when any riser in the building has one part on each of the two floors, possibly
        // different parts.
        return _net.ModelVerticalStructData.VerticalStructuresBuildings
            .Where(risers => risers.BuildingIndex == building)
            .SelectMany(risers => risers.GetChildren<Acad.VerticalStructures.VerticalStructuresModelObject>())
            .Any(riser => riser.Parts.Any(part => IsOn(part, fromFloor)) && riser.Parts.Any(part => IsOn(part, toFloor)));
    }

    private static bool IsOn(Acad.VerticalStructures.IFaces.IVerticalStructureObject part, GlobalId floor)
    {
        // A part with no floor contour is on no floor.
        if (part.FloorContour is { } contour)
        {
            return contour.AcId == floor;
        }
        else
        {
            return false;
        }
    }
}
