using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// Кэш компоновки шкафов проекта по текущему состоянию дерева проекта: компоновка считается раз и
/// отбрасывается, когда сменилось дерево проекта или настройки. Состав, план монтажа, сводка,
/// заполнение и расчёт переключения сигналов опираются на одну и ту же компоновку, так что разбор
/// не повторяется на каждый из них. Пока дерево и настройки неизменны, компоновка остаётся той же —
/// построенной первой.
/// </summary>
internal sealed class CabinetLayoutCache
{
    private readonly ProjectTreeCache _tree;
    private readonly SignalRowsCache _signalRows;
    private readonly ModelSettings _settings;
    private ProjectTree _lastTree;
    private LayoutSettings _lastSettings;
    private CabinetLayout _lastLayout;

    /// <param name="settings">Настройки модели: резерв адресов проекта и маски маркировки.</param>
    public CabinetLayoutCache(
        ProjectTreeCache tree,
        SignalRowsCache signalRows,
        ModelSettings settings)
    {
        // The settings argument is not checked here, but a null value would fail on the first
        // layout request.
        ThrowIf.Argument.IsNull(tree);
        ThrowIf.Argument.IsNull(signalRows);
        _tree = tree;
        _signalRows = signalRows;
        _settings = settings;
    }

    /// <summary>Компоновка текущего состояния дерева проекта.</summary>
    public CabinetLayout Current => Of(_tree.Current);

    /// <summary>Компоновка указанного состояния дерева проекта.</summary>
    public CabinetLayout Of(ProjectTree tree)
    {
        ThrowIf.Argument.IsNull(tree);
        // Settings are read afresh on every call, so a changed address reserve or marking mask
        // invalidates the cached layout even when the tree is unchanged.
        var layoutSettings = new LayoutSettings(_settings.Project.AddressReserve, _settings.Marking.Masks);

        // The cache is reused only for the very same tree instance and equal settings; a rebuilt
        // tree with equal content still triggers a new layout, since trees are compared by
        // reference.
        if (_lastLayout is not null
            && ReferenceEquals(_lastTree, tree)
            && _lastSettings == layoutSettings)
        {
            return _lastLayout;
        }

        // Signal rows are taken for the same tree as the layout, so both describe one state of the
        // project.
        var layout = CabinetLayout.Of(tree, _signalRows.Of(tree), layoutSettings);
        // All three fields are set together after the layout is built; if building throws, the
        // previous cache entry stays intact.
        _lastTree = tree;
        _lastSettings = layoutSettings;
        _lastLayout = layout;
        return layout;
    }
}
