using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Скрытая запись о конфликтном поле импортируемого объекта: значение из Excel, прежнее и новое значения поля.
    /// </summary>
    [DataType(Text = "ImportConflictField", Visible = false)]
    public class ImportConflictField
    {
        /// <summary>
        /// ID объекта в таблице.
        /// </summary>
        [DataFieldPrimitive]
        public int ConflictObjectId { get; set; }

        /// <summary>
        /// Имя таблицы, которой принадлежит объект.
        /// </summary>
        [DataFieldPrimitive]
        public string TableName { get; set; }

        /// <summary>
        /// Имя поля в базе данных.
        /// </summary>
        [DataFieldPrimitive]
        public string DbFieldName { get; set; }

        /// <summary>
        /// Значение ячейки Excel.
        /// </summary>
        [DataFieldPrimitive]
        public string ExcelValue { get; set; }

        /// <summary>
        /// Значение поля до импорта.
        /// </summary>
        [DataFieldPrimitive]
        public string OldValue { get; set; }

        /// <summary>
        /// Значение поля после импорта.
        /// </summary>
        [DataFieldPrimitive]
        public string NewValue { get; set; }
    }
}
