/*
 * Moves every child of a riser's TbStandPipeFloor into the riser, iterating over a copy so the
 * lists can change during the loop. The emptied floor object is then saved and deleted, and the
 * riser saved. A null riser, or one with no such child, is left as it is.
 */
using System.Linq;
using Prisarix.Piping.Common.Equipment;

namespace Prisarix.Piping.Common.Pipes
{
    public sealed class TbStandPipeFloorConverter
    {
        [System.Obsolete]
        public static void Convert(TbStandPipe standPipe)
        {
            TbStandPipeFloor standPipeFloor = standPipe?.GetChild<TbStandPipeFloor>();
            if (standPipeFloor == null)
            {
                return;
            }

            foreach (var obj in standPipeFloor.ContentList.ToList())
            {
                standPipeFloor.ContentList.Remove(obj);
                standPipe.ContentList.Add(obj);
            }

            standPipeFloor.Save();
            standPipe.ContentList.Remove(standPipeFloor);
            standPipeFloor.Delete();
            standPipe.Save();
        }
    }
}
