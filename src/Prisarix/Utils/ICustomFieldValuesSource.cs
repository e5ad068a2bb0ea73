using System.Collections.Generic;

namespace Prisarix.Utils
{
    /// <summary>
    /// Источник значений пользовательских полей документа (полей штампа), которые подставляются в отчёт.
    /// </summary>
    public interface ICustomFieldValuesSource
    {
        /// <summary>
        /// Значения полей по их именам; пустой словарь, если значений нет.
        /// </summary>
        IDictionary<string, string> GetCustomFieldValues();
    }
}
