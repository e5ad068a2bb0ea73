using System.Drawing;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Операция перетаскивания закреплённого окна: при начале собирает горячие зоны источников
    /// (<see cref="IHotZoneSource.AddHotZones"/>) и по положению курсора находит зону, в которую окно будет закреплено.
    /// </summary>
    public abstract class Redocker
    {
        /// <summary>
        /// Горячие зоны текущей операции.
        /// </summary>
        protected HotZoneCollection HotZones { get; } = new HotZoneCollection();

        /// <summary>
        /// Зона под курсором; null, пока курсор вне всех зон.
        /// </summary>
        public HotZone CurrentHotZone { get; private set; }

        /// <summary>
        /// Начинает операцию: собирает горячие зоны всех источников.
        /// </summary>
        /// <param name="sources">Источники горячих зон.</param>
        public void Start(params IHotZoneSource[] sources)
        {
            HotZones.Clear();
            CurrentHotZone = null;
            foreach (IHotZoneSource source in sources)
                source.AddHotZones(this, HotZones);
        }

        /// <summary>
        /// Перемещение курсора: находит зону под ним.
        /// </summary>
        /// <param name="screenPoint">Положение курсора в экранных координатах.</param>
        /// <returns>true, если зона под курсором сменилась.</returns>
        public bool Move(Point screenPoint)
        {
            HotZone zone = HotZones.Contains(screenPoint);
            if (ReferenceEquals(zone, CurrentHotZone))
                return false;

            CurrentHotZone = zone;
            return true;
        }

        /// <summary>
        /// Завершает операцию: закрепляет окно через зону под курсором, если она есть.
        /// </summary>
        /// <returns>true, если окно закреплено.</returns>
        public bool End()
        {
            HotZone zone = CurrentHotZone;
            CurrentHotZone = null;
            HotZones.Clear();
            return zone != null && Redock(zone);
        }

        /// <summary>
        /// Закрепляет перетаскиваемое окно через выбранную зону.
        /// </summary>
        /// <returns>true, если окно закреплено.</returns>
        protected abstract bool Redock(HotZone zone);
    }
}
