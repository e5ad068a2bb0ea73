using Prisarix.Common.Guard;
using Prisarix.ASU.Core.ProjectModel.Tables;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// Хранит и обновляет <see cref="ProjectTree"/> через версию стора.
/// </summary>
/// <remarks>
/// Дерево — денормализованный вид стора; когда версия стора меняется, дерево
/// пересобирается.
/// Кэш не потокобезопасен.
/// </remarks>
internal sealed class ProjectTreeCache
{
    private readonly IAsuProjectStore _store;
    private ProjectTree? _tree;

    /// <summary>
    /// Инициализирует экземпляр.
    /// </summary>
    /// <param name="store">Стор, за версией которого следит кэш.</param>
    /// <exception cref="ArgumentNullException"><paramref name="store"/> — <see langword="null"/>.</exception>
    public ProjectTreeCache(IAsuProjectStore store)
    {
        // Guarded here because every later access to Current reads the store's version.
        ThrowIf.Argument.IsNull(store);

        _store = store;
    }

    /// <summary>
    /// Дерево по текущему состоянию стора.
    /// </summary>
    public ProjectTree Current
    {
        get
        {
            // Rebuilds on first access and whenever the store's version differs from the one the
            // cached tree was built from, so a caller never sees a tree older than the store.
            if (_tree is null || _tree.Version != _store.Version)
            {
                _tree = new ProjectTree(_store);
            }

            return _tree;
        }
    }
}
