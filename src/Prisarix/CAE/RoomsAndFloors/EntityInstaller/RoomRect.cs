/*
 * Pairs a room area with the per-entity data produced for it.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

public sealed class RoomRect<T>
{
    public double RoomArea { get; set; }
    public IReadOnlyList<T> EntityDataList { get; set; } = new List<T>();
}
