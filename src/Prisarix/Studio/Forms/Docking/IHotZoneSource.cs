using System.Drawing;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Интерфейс источника <see cref="HotZone"/>s, который получает событие перетаскивания закреплённого окна.
    /// </summary>
    public interface IHotZoneSource
    {
        /// <summary>
        /// Добавляет горячие зоны в список.
        /// </summary>
        /// <param name="redock">Redocker, вызвавший метод.</param>
        /// <param name="collection"><see cref="HotZone"/>s для добавления.</param>
        void AddHotZones(Redocker redock, HotZoneCollection collection);
    }

    /// <summary>
    /// Интерфейс, необходимый для перетаскиваемого зоны изменения размера (ResizeBar).
    /// </summary>
    public interface IResizeSource
    {
        /// <summary>
        /// Возвращает, может ли панель быть изменена в размерах.
        /// </summary>
        /// <param name="bar"> <see cref="ResizeBar"/> that can be used to determine the type of bar requesting the operation.</param>
        /// <returns>true, если может быть изменена в размерах, false, если нет.</returns>
        bool CanResize(ResizeBar bar);

        /// <summary>
        /// Настроет начало перетаскивания размера панели.
        /// </summary>
        /// <param name="bar"><see cref="ResizeBar"/>, который хочет изменить размер.</param>
        /// <param name="screenBoundary">Прямоугольник, который определяет рабочий экран для зоны изменения размера ResizeBar.  Это экранные координаты для левого верхнего и правого нижнего углов перетаскиваемого размера зоны изменения размера.</param>
        /// <returns>true, если перетаскивание зоны размера может начаться, false, если нет.</returns>
        /// <remarks>ResizeBar вызывает этот метод перед началом операции для определения ограничений изменения размеров. Перетаскиваемый ResizeBar может быть не тот, в котором был вызван метод <see cref="IResizeSource.CanResize"/>.</remarks>
        bool StartResizeOperation(ResizeBar bar, ref Rectangle screenBoundary);

        /// <summary>
        /// Окончательное перетаскивание ResizeBar.
        /// </summary>
        /// <param name="bar"> Перетаскиваемый ResizeBar.</param>
        /// <param name="delta"> Изменение в размере перетаскиваемой зоны изменения размера.</param>
        void EndResizeOperation(ResizeBar bar, int delta);

        /// <summary>
        /// Цвет зоны изменения размера.
        /// </summary>
        Color ResizeBarColor { get; }

        /// <summary>
        /// Направление в котором происходит изменение.
        /// </summary>
        int ResizeBarVector { get; }

        /// <summary>
        /// Цвет фона.
        /// </summary>
        Color BackgroundColor { get; }
    }
}
