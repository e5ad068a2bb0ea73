/*
 * Presents the cables hierarchy as an editor tab with a localized title, one toolbar command set
 * built from the cable commands, the cables panel it is given and tree roots set from outside
 * through Show. Opening the tab asks the commands to show the route. Its PropertyChanged accessors
 * discard handlers, so replacing Roots raises no event. The placeholder text depends only on
 * whether Roots is empty.
 */
using System.Collections.Immutable;
using System.ComponentModel;

using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
///     Вкладка иерархии *Кабели* — дерево кабелей, её тулбар и панель таблицы кабелей.
/// </summary>
public sealed class CablesTab : IEditorTab, INotifyPropertyChanged
{
    private readonly CableCommands _commands;

    internal CablesTab(CableCommands commands, CablesPanel panel)
    {
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(panel);
        _commands = commands;
        // The tab has a single command set, the toolbar with the pick-cable and show-route
        // buttons.
        CommandSets = ImmutableArray.Create<ICommandSet>(new CableTabCommands(commands));
        Panel = panel;
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged { add { } remove { } }

    /// <inheritdoc />
    public string Title => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.Кабели);

    /// <summary>Строки иерархии кабелей; их кабели — на панели таблицы.</summary>
    public ImmutableArray<IItem> Roots { get; private set; } = ImmutableArray<IItem>.Empty;

    /// <inheritdoc />
    public ImmutableArray<ICommandSet> CommandSets { get; }

    /// <inheritdoc />
    public IEditorPanel Panel { get; }

    /// <inheritdoc />
    public GuideTip GuideTip { get; } = GuideTip.Of(AsuProjectEditorLocalizationDictionary.Кабели, AsuProjectEditorLocalizationDictionary.ПодсказкаДереваКабелей);

    /// <inheritdoc />
    public string? Placeholder => Roots.IsEmpty? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НетКабелей): string.Empty;

    /// <inheritdoc />
    public void Open()
    {
        // Opening the tab calls the commands' parameterless ShowRoute, with no span passed.
        _commands.ShowRoute();
    }

    /// <summary>Ставит строки иерархии кабелей.</summary>
    internal void Show(ImmutableArray<IItem> roots)
    {
        // The roots are stored without any check, and an empty array makes the placeholder report
        // that there are no cables.
        Roots = roots;
    }
}
