using System;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;


/// <summary>
/// Ключ уникальности подписи сигнала на схеме автоматизации.
/// </summary>
/// <param name="TrainId">Идентификатор, выводимый в подписи сигнала.</param>
/// <param name="Order">Порядковый номер сигнала; выводится в подписи, если больше единицы.</param>
public readonly record struct SchemeSignalKey(int TrainId, int Order) {
    /// <summary>
    /// Подпись сигнала – имя, в том виде, как оно выводится на чертеже.
    /// </summary>
    public string Text => Order <= 1
        ? FormattableString.Invariant($"C{TrainId}")
        : FormattableString.Invariant($"C{TrainId}.{Order}");
}
