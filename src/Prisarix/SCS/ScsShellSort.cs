/*
 * Orders shells by their room contour: first building index, then floor, then the shell's own
 * ShellIndex, each ascending.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.SCS;

public class ScsShellSort : IComparer<IScsShell>
{
    int IComparer<IScsShell>.Compare(IScsShell? x, IScsShell? y)
    {
        if (ReferenceEquals(x, y)) return 0;

        // A null or non-area shell compares equal to everything, so such shells are not placed
        // relative to the others.
        if (x is not IAreaObject areaObject1 || y is not IAreaObject areaObject2)
        {
            return 0;
        }

        var contour1 = areaObject1.GetContour<RoomContour>();
        var contour2 = areaObject2.GetContour<RoomContour>();

        if(contour1 is null && contour2 is null)
            return 0;

        // A shell without a room contour sorts before one that has a contour.
        if(contour1 is null)
            return -1;

        if(contour2 is null)
            return 1;

        var buildCompare = contour1.BuildingIndex.CompareTo(contour2.BuildingIndex);

        if (buildCompare != 0)
            return buildCompare;

        var floorCompare = contour1.RoomFloor.CompareTo(contour2.RoomFloor);

        if(floorCompare != 0)
            return floorCompare;

        // Reached only when building and floor match, so ShellIndex orders shells within one floor
        // of one building.
        var shellCompare = x.ShellIndex.CompareTo(y.ShellIndex);

        return shellCompare;
    }
}
