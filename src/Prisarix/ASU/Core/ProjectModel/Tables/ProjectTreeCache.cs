using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.Core.ProjectModel.Tables;

/// <summary>
///     Кэш состояния <see cref="ProjectTree">дерева проекта</see>.
///     Перестраивает состояние лениво, только когда данные проекта меняются.
/// </summary>
internal sealed class ProjectTreeCache
{
    #region Поля
    /// <summary>
    ///     Хранилище данных проекта, состояние дерева проекта из которого запрашивается.
    /// </summary>
    private readonly IProjectStore _store;
    /// <summary>
    ///     Текущее состояние дерева проекта.
    /// </summary>
    private ProjectTree _tree;
    #endregion

    #region Конструктор
    /// <summary>
    ///     Создаёт кэш состояния дерева проекта.
    /// </summary>
    /// <param name="store">
    ///     Хранилище данных проекта.
    /// </param>
    /// <exception cref="GuardException">
    ///     Параметр <paramref name="store"/> равен <see langword="null"/>.
    /// </exception>
    public ProjectTreeCache(IProjectStore store)
    {
        // Rejecting null here means the getter can read the store version without a null check.
        Guard.ThrowIf.Argument.IsNull(store);
        _store = store;
    }
    #endregion

    #region Свойства
    /// <summary>
    ///     Возвращает текущее состояние дерева проекта.
    ///     При каждом обращении состояние сверяется с хранилищем: если данные
    ///     изменились, оно перестраивается, иначе возвращается то же состояние.
    /// </summary>
    public ProjectTree Current
    {
        // Ленивый пересчёт: состояние перестраивается только когда данные изменились.
        get
        {
            // A null tree forces the first build; after that a rebuild happens only when the store
            // version differs from the version the tree recorded, so repeated reads between saves
            // return the same instance and never touch the store beyond reading its version.
            if (_tree == null || _tree.Version != _store.Version)
            {
                // The new tree is taken from the store's current data, so its version should equal
                // the store version and the next read reuses it.
                _tree = new ProjectTree(_store);
            }
            return _tree;
        }
    }
    #endregion
}
