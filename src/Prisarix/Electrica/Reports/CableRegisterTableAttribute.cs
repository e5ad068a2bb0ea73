using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Таблица кабельного журнала: отмечает записи справочника по кабелям, из которых отчёты
    /// кабельного журнала строят свои таблицы. Строки таблицы - обычные элементы шаблона.
    /// </summary>
    public sealed class CableRegisterTableAttribute : DocSchemaTableAttribute
    {
    }
}
