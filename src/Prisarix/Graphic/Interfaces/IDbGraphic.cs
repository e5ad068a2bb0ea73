using System;

namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Stored graphic of an object with a full view and a simplified view.
    /// </summary>
    public interface IDbGraphic
    {
        /// <summary>
        /// 3d-вид
        /// </summary>
        IGraphicView GraphicView { get; set; }

        /// <summary>
        /// Упрощенный 3d-вид
        /// </summary>
        IGraphicView SimplifiedGraphicView { get; set; }

        /// <summary>
        /// Необходимость подстраиваться под габариты объекта
        /// </summary>
        bool AutoSelectSize { get; set; }

        /// <summary>
        /// Сохраняет состояния графических объектов в БД
        /// </summary>
        void SaveChanges();
        /// <summary>
        /// Имя графического объекта, который будет отображаться в списке выбора графического объекта
        /// </summary>
        string DbName { get; set; }

        /// <summary>
        /// Event, срабатывающий при изменении 3d-вида
        /// </summary>
        event EventHandler<EventArgs> GraphicChanged;
    }
}
