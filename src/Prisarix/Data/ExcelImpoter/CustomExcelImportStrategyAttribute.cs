using System;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Класс - атрибут, который показывает класс, который
    /// выполняет ипорт данных в поле базы данных.
    /// </summary>
    public sealed class CustomExcelImportStrategyAttribute : Attribute
    {
        /// <summary>
        /// Конструирует приватное поле этого класса
        /// </summary>
        /// <param name="excelImportStrategy">Тип импортирующей стратегии того, что импортируется</param>
        public CustomExcelImportStrategyAttribute(Type excelImportStrategy)
        {
            // The type is stored as given; null is not rejected here.
            ExcelImportStrategy = excelImportStrategy;
        }

        public Type ExcelImportStrategy { get; private set; }
    }
}
