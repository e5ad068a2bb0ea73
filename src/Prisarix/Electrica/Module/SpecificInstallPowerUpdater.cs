/*
 * Recomputes the installed lighting power per unit area for every room contour in a net and saves
 * each room it updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.Electrica.Module;

public static class SpecificInstallPowerUpdater
{
    public static void UpdateSpecificInstallPower(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        var rooms = net.Nodes.OfType<IRoomContour>();
        foreach (var room in rooms)
        {
            Calculate(room.GetAreaObjects<IElLighting>(), room);
        }
    }

    public static void Calculate(IEnumerable<IElLighting> lightings, IRoomContour room)
    {
        Guard.ThrowIf.Argument.IsNull(lightings, nameof(lightings));
        Guard.ThrowIf.Argument.IsNull(room, nameof(room));

        var lumRoomData = room.LumRoomData();
        // Rooms without lighting data are skipped before any summing.
        if (lumRoomData == null)
        {
            return;
        }

        var loadPower = lightings.Sum(l => l.NominalPower);

        // The negated comparison also skips NaN areas, not only zero or negative ones.
        if (!(room.RoomArea > 0))
        {
            return;
        }

        // For example, lights totalling 120 over an area of 45 give 2.67.
        lumRoomData.SpecificInstalledPower = Math.Round(loadPower / room.RoomArea, 2);

        room.Save();
    }
}
