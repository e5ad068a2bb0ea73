/*
 * Location editor tab that shows a tree of roots handed in through Show and offers its commands as
 * its only command set. Roots change only through Show, and because PropertyChanged ignores
 * subscribers, the tab raises no change notifications. Open passes straight to the commands to
 * open a plan.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

public sealed class LocationTab : IEditorTab
{
    public ImmutableArray<IItem> Roots { get; private set; } = ImmutableArray<IItem>.Empty;

    public GuideTip GuideTip { get; } = GuideTip.Of(
        AsuProjectEditorLocalizationDictionary.Расположение,
        AsuProjectEditorLocalizationDictionary.ПодсказкаДереваРасположения );

    private readonly LocationCommands _commands;

    internal LocationTab ( LocationCommands commands, IEditorPanel panel )
    {
        Guard.ThrowIf.Argument.IsNull( commands, nameof( commands ) );

        Guard.ThrowIf.Argument.IsNull( panel, nameof( panel ) );

        _commands = commands;
        CommandSets = ImmutableArray.Create<ICommandSet>( commands );
        Panel = panel;
    }

    /// <summary>
    /// Subscriptions are discarded, so bound views are never told when Roots changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged
    {
        add { }
        remove { }
    }

    /// <summary>
    /// Looked up on every read, so it follows the current localization.
    /// </summary>
    public string Title => AsuProjectEditorLocalizationDictionary.Расположение.GetLocalizedString();

    public string Placeholder => string.Empty;

    public ImmutableArray<ICommandSet> CommandSets { get; }

    public IEditorPanel Panel { get; }

    public void Open ( ) => _commands.OpenPlan( );

    internal void Show ( ImmutableArray<IItem> roots ) => Roots = roots;
}
