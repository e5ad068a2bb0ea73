using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    /// Serializable pattern item type that the table attribute below plugs into the base
    /// schema-table attribute.
    /// </summary>
    [ItemSerializable]
    public class OpsSoundTablePatternTableItem : PatternTableItem
    {
    }

    /// <summary>
    ///     Атрибут класса, который определяет таблицу ведомости и условия, при которых она используется
    /// </summary>
    public class OpsSoundTableAttribute : DocSchemaTableAttribute
    {
        /// <summary>
        ///     Создает экземпляр.
        /// </summary>
        public OpsSoundTableAttribute()
        {
            // Ties every table marked with this attribute to the sound-table pattern item, so
            // saved patterns round-trip through one type.
            PatternTableItemType = typeof(OpsSoundTablePatternTableItem);
        }
    }

    /// <summary>
    ///     Атрибут поля класса, который идентифицирует поле как колонку в ведомости
    /// </summary>
    public sealed class OpsSoundTableFieldAttribute : ItemAttribute
    {
        /// <summary>
        ///     Создает экземпляр
        /// </summary>
        public OpsSoundTableFieldAttribute()
        {
        }
    }
}
