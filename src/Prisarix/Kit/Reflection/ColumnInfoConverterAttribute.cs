using System;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Конвертер значений колонки (<see cref="IColumnInfoConverter"/>): правит значение, прочитанное
    /// из файла таблицы, до того как оно попадёт в свойство.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnInfoConverterAttribute : Attribute
    {
        public ColumnInfoConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        /// <summary>
        /// Тип конвертера; нужен конструктор без параметров
        /// </summary>
        public Type ConverterType { get; }
    }
}
