using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.Core.ProjectModel.Tables;

/// <summary>
///     Управление признаком исключения записи из спецификации проекта.
/// </summary>
internal static class SpecificationFlags
{
    #region Статические функции
    /// <summary>
    ///     Задаёт включение записи в спецификацию, сохраняя изменение только в
    ///     случае фактического изменения признака исключения.
    /// </summary>
    /// <typeparam name="TRow">
    ///     Тип записи таблицы проекта с признаком исключения из спецификации.
    /// </typeparam>
    /// <param name="store">Хранилище данных проекта.</param>
    /// <param name="row">Запись таблицы проекта.</param>
    /// <param name="included">
    ///     <see langword="true"/>, если запись должна входить в спецификацию.
    /// </param>
    /// <exception cref="GuardException">
    ///     Параметр <paramref name="store"/> или <paramref name="row"/> равен <see langword="null"/>.
    /// </exception>
    public static void SetInSpecification<TRow>(this IProjectStore store, TRow row, bool included)
        where TRow : class, IDbIdProvider, ISpecificationRow
    {
        // Both arguments are checked before the row is touched, so a null argument never leaves a
        // half-changed row.
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(row);
        // Сохранение выполняется только при фактическом изменении признака исключения.
        if (row.ExcludedFromSpecification == !included)
        {
            return;
        }
        // The stored flag means exclusion, the inverse of the included argument: included true
        // writes false.
        row.ExcludedFromSpecification = !included;
        // Save runs only after the flag really changed, so a repeated call with the same value
        // writes nothing and leaves the store version alone.
        store.Save(row);
    }
    #endregion
}
