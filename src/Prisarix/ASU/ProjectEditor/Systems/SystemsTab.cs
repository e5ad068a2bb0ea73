/*
 * Holds the state of the Systems tab for the editor shell. The title, guide tip, command sets and
 * panel are fixed when the tab is built. Tree rows arrive only through Show, which replaces Roots
 * as a whole. Placeholder gives the no-systems text while Roots is empty. Open does nothing, and
 * PropertyChanged ignores subscribers, so a row swap raises no notification.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Вкладка «Системы» с деревом структуры проекта.
/// </summary>
public sealed class SystemsTab : IEditorTab
{
    /// <summary>
    /// Подсказка вкладки «Системы».
    /// </summary>
    public GuideTip GuideTip { get; } = GuideTip.Of(
        AsuProjectEditorLocalizationDictionary.Системы,
        AsuProjectEditorLocalizationDictionary.ПодсказкаДереваСистем);

    /// <summary>
    /// Starts as Empty rather than default, so that Placeholder's IsEmpty check works before the
    /// first Show.
    /// </summary>
    public ImmutableArray<IItem> Roots { get; private set; } = ImmutableArray<IItem>.Empty;

    internal SystemsTab(ImmutableArray<ICommandSet> commandSets, IEditorPanel panel)
    {
        Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
        CommandSets = commandSets;
        Panel = panel;
    }

    public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

    public string Title => AsuProjectEditorLocalizationDictionary.Системы.GetLocalizedString();

    public string Placeholder =>
        Roots.IsEmpty ? AsuProjectEditorLocalizationDictionary.НетСистем.GetLocalizedString() : string.Empty;

    public ImmutableArray<ICommandSet> CommandSets { get; }

    public IEditorPanel Panel { get; }

    public void Open() { }

    /// <summary>
    /// Swaps in the new array; a caller that kept the old Roots still sees the old rows.
    /// </summary>
    internal void Show(ImmutableArray<IItem> roots) => Roots = roots;
}
