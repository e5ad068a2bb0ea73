using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Размечает элемент, который показывается пользователю (свойство в гриде или колонка
    /// таблицы) и может быть доступен только для чтения.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ItemViewableAttribute : ItemAttribute
    {
        /// <summary>
        /// Элемент доступен только для чтения
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Тип редактора значения (ячейки колонки); null – редактор по типу значения
        /// </summary>
        public Type Editor { get; set; }
    }
}
