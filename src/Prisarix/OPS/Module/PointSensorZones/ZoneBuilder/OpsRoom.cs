using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.PointSensorZones.ZoneBuilder
{
    /// <summary>
    /// A room of the fire alarm net: its contour and the OPS extension that holds the room's fire
    /// zone settings. One instance is made per room contour while zones are built, so it serves as a
    /// key of the room's zone parts.
    /// </summary>
    public sealed class OpsRoom
    {
        public OpsRoom(IRoomContour contour, OpsRoomExtension extension)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            Guard.ThrowIf.Argument.IsNull(extension, nameof(extension));
            Contour = contour;
            Extension = extension;
        }

        /// <summary>
        /// Контур помещения
        /// </summary>
        public IRoomContour Contour { get; }

        /// <summary>
        /// Настройки зон пожарной сигнализации помещения
        /// </summary>
        public OpsRoomExtension Extension { get; }

        /// <inheritdoc />
        public override string ToString() => Contour.RoomName ?? string.Empty;
    }
}
