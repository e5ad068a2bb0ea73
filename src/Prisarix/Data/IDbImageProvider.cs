using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Объект базы данных со своей пиктограммой, которую показывают ссылающиеся на него объекты.
    /// </summary>
    public interface IDbImageProvider
    {
        /// <summary>
        /// Пиктограмма объекта
        /// </summary>
        Enum Image { get; }
    }
}
