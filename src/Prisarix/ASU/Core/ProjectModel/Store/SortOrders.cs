using System.Collections.Generic;
using System.Linq;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// Правила порядковых номеров применительно к строкам проекта.
/// </summary>
internal static class SortOrders
{
    /// <summary>
    /// Находит следующий свободный порядковый номер.
    /// </summary>
    /// <param name="sortOrders">Перечень занятых порядковых номеров.</param>
    /// <returns>Номер на единицу больше наибольшего занятого, начиная с ноля.</returns>
    public static int Next(IEnumerable<int> sortOrders)
    {
        Argument.IsNull(sortOrders);
        // An empty list gives -1 + 1 = 0; {0, 3, 5} gives 6, so gaps are never filled.
        return sortOrders.DefaultIfEmpty(-1).Max() + 1;
    }
}
