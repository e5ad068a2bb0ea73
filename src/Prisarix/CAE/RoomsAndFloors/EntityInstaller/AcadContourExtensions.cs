/*
 * Builds a read-only list of rectangular zones for a contour by pairing each entry of the
 * contour's string array with the rectangle that GetContourRect returns for the same index. The
 * array's count drives the loop, so the contour must supply a rectangle for every index below that
 * count.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    /// Класс, содержащий методы расширения контура.
    /// </summary>
    public static class AcadContourExtensions
    {
        /// <summary>
        /// Возвращает все области, на которые разбит контур.
        /// </summary>
        /// <returns><see cref="ReadOnlyList{T}"/> from <see cref="RoomRectZone"/>.</returns>
        public static ReadOnlyList<RoomRectZone> GetContourRects(this IAcadContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, "contour");
            IReadOnlyList<string> allZones = contour.CountourRectArray;
            // The builder is sized to the entry count because exactly one zone is added per entry.
            ConstantList<RoomRectZone>.Builder builder = ConstantList.CreateBuilder<RoomRectZone>(allZones.Count);
            for (int i = 0; i < allZones.Count; i++)
            {
                // A null entry becomes an empty string, so every zone gets a non-null passport
                // string.
                string zonePassport = allZones[i] ?? string.Empty;
                Prisarix.Acad.AcadContour.AcadCountourRect zone = contour.GetContourRect(i);
                builder.Add(new RoomRectZone(zonePassport, zone));
            }
            return builder.MoveToConstant();
        }
    }
}
