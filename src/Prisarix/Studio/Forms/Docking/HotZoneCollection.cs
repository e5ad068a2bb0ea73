using System.Collections.ObjectModel;
using System.Drawing;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Горячие зоны, которые источники (<see cref="IHotZoneSource"/>) добавляют при начале перетаскивания окна.
    /// </summary>
    public class HotZoneCollection : Collection<HotZone>
    {
        /// <summary>
        /// Возвращает первую добавленную зону, область которой содержит точку экрана, или null, если такой нет.
        /// </summary>
        /// <param name="screenPoint">Точка в экранных координатах (положение курсора).</param>
        public HotZone Contains(Point screenPoint)
        {
            foreach (HotZone zone in this)
            {
                if (zone.HotArea.Contains(screenPoint))
                    return zone;
            }

            return null;
        }
    }
}
