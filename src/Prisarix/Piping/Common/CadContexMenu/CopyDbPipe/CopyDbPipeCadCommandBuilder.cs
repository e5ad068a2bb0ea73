/*
 * Decides whether the CopyDbPipe command appears in a context menu and builds its menu item.
 * Support needs exactly one selected object and at least one injected ITubeThreadsExtractor whose
 * IsSupport accepts it. An empty extractor list therefore turns the item off for every selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.CopyDbPipe;

[CommandBuilder]
internal sealed class CopyDbPipeCadCommandBuilder : ICommandBuilder
{
    private readonly ICopyDbPipeCadCommand _command;
    private readonly IReadOnlyList<ITubeThreadsExtractor> _extractors;

    public CopyDbPipeCadCommandBuilder(ICopyDbPipeCadCommand command,
                                       IReadOnlyList<ITubeThreadsExtractor> extractors)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(extractors);
        _command = command;
        _extractors = extractors;
    }

    public string Name => "CopyDbPipeCadCommandBuilder";

    /// <inheritdoc />
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // The && short-circuits, so with two selected objects no extractor is asked and Single
        // never sees more than one object.
        return objects.Count == 1 && _extractors.Any(e => e.IsSupport(objects.Single()));
    }

    /// <summary>
    /// Objects are ignored here: the item always has the same localized name and group, and the
    /// filtering lives in Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects) 
    {
        string name = PipingCommonLocalizationDictionary.КопироватьПараметрыТруб.GetLocalizedString();
        string group = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        
        var command = new MenuCommand(_command, name, group);
        return new List<MenuCommand> { command };
    }
}
