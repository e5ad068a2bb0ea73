using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>Тулбар вкладки *Кабели* — подбор типа кабеля из базы и показ пути на плане.</summary>
internal sealed class CableTabCommands : ICommandSet
{
    public CableTabCommands(CableCommands commands)
    {
        Guard.ThrowIf.Argument.IsNull(commands);
        Bar = ImmutableArray.Create<object>(
            new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ВыбратьКабельИзБазы, null, "ShowInDatabaseIcon"), commands.PickCableCommand),
            new CommandButton(new BarLabel(AsuProjectEditorLocalizationDictionary.ПоказатьПутьНаПлане, null, "ShowOnPlanIcon"), commands.ShowRouteCommand));
    }

    /// <summary>Кнопки тулбара.</summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>Меню строк — у вкладки своих пунктов нет.</summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
    {
        // An empty list means the tab adds nothing to the row context menu.
        return ImmutableArray<MenuEntry>.Empty;
    }
}
