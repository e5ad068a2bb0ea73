using Prisarix.Kit.ImageContainer;
using System;
using System.Collections.Generic;

namespace Prisarix.Platform.PlatformIfaces
{
    /// <summary>
    /// интерфейс для объектов, с которым работает кнопка RectPropertyGrid
    /// </summary>
    public interface IRectPropertyItem
    {
        /// <summary>
        /// объект, свйоства которого отображаются справа в гриде
        /// </summary>
        object RectPropertyObject { get;}
        /// <summary>
        /// Дочерние элементы
        /// </summary>
        IList<IRectPropertyItem> RectChildren { get;}
        /// <summary>
        /// Изображение, которое будет использовано для объекта (принимается Enum для поддержки нескольких ImageList)
        /// </summary>
        Enum RectImage {get;}
        /// <summary>
        /// Отображаемое имя объекта объекта
        /// </summary>
        string RectTitle { get;}
        /// <summary>
        /// Изображение для объекта
        /// </summary>
        IImageSource ObjectImage { get;}
        /// <summary>
        /// Открыты ли свойства объекта для редактирования
        /// </summary>
        bool IsPropPageOpened { get;set;}
        /// <summary>
        /// Раскрыты ли дочерние объекты
        /// </summary>
        bool IsChildrenExpanded { get; set; }
        /// <summary>
        /// Метод, вызывается перед дочерним объектом для для группировки дочерних объектов
        /// </summary>
        /// <param name="dropChild"></param>
        /// <param name="currentChild"></param>
        void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
        /// <summary>
        /// Метод, вызывается после дочернего объекта для для группировки дочерних объектов
        /// </summary>
        /// <param name="dropChild"></param>
        /// <param name="currentChild"></param>
        void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild);

        /// <summary>
        /// Whether dropChild may be placed before currentChild; checked before InsertChildBefore.
        /// </summary>
        bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild);

        /// <summary>
        /// Whether dropChild may be placed after currentChild; checked before InsertChildAfter.
        /// </summary>
        bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
    }
}
