using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    /// Данные объекта тт для вставки.
    /// </summary>
    public sealed class EntityInstData
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EntityInstData(double x, double y, double zoneRadius)
        {
            // The position is always flat, with Z set to 0. The installation height is kept
            // separately in InstallHeight.
            Position = new Point3d(x, y, 0);
            ZoneRadius = zoneRadius;
        }

        /// <summary>
        /// Координата вставки объекта.
        /// </summary>
        public Point3d Position { get; set; }

        /// <summary>
        /// Тип установки объекта в помещении.
        /// </summary>
        public EntityInstallTypeEnum InstallationType { get; set; }

        /// <summary>
        /// Радиус зоны действия прибора.
        /// </summary>
        public double ZoneRadius { get; }

        /// <summary>
        /// Угол поворота объекта.
        /// </summary>
        public double EntityAngle { get; set; }

        /// <summary>
        /// Высота установки объекта.
        /// </summary>
        public double InstallHeight { get; set; }
    }
}
