/*
 * Adds a context-menu entry that cuts a trace at a trace cut note. The builder offers it only when
 * exactly one object is selected and that object is an IScsTraceCutNote. When invoked, the command
 * gets an IScsTraceCutNote from the open service and passes it to
 * IScsTraceCutService.MakeTraceCut, which does the cutting. This command's group is the toolbar
 * group, not the context-menu group used by the other commands here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.MakeTraceCutNote
{
    [CadCommand]
    [UsedImplicitly]
    public sealed class MakeTraceCutNoteCadCommand : IMakeTraceCutNoteCadCommand
    {
        private readonly ICadOpenService _openService;
        private readonly IScsTraceCutService _service;

        /// <summary>
        /// Both services are required; a null for either throws before any field is set.
        /// </summary>
        public MakeTraceCutNoteCadCommand(IScsTraceCutService service, ICadOpenService openService)
        {
            ThrowIf.Argument.IsNull(openService, nameof(openService));
            ThrowIf.Argument.IsNull(service, nameof(service));

            _service = service;
            _openService = openService;
        }

        public string Group => "CWP_EL_TOOLBAR_CMDS";

        public string Name => "CREATE_TRACE_CUT";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.AcAz;

        /// <summary>
        /// The null guard stops the call before the service is reached when no note is obtained.
        /// </summary>
        public void Invoke()
        {
            var note = _openService.GetSelectedOrSelectObject<IScsTraceCutNote>();
            ThrowIf.Variable.IsNull(note, nameof(note));

            _service.MakeTraceCut(note);
        }
    }

    [CommandBuilder]
    [UsedImplicitly]
    public sealed class MakeTraceCutNoteCommandBuilder : ICommandBuilder
    {
        private readonly IMakeTraceCutNoteCadCommand _cadCommand;

        public MakeTraceCutNoteCommandBuilder(IMakeTraceCutNoteCadCommand cadCommand)
        {
            ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        public string Name => nameof(MakeTraceCutNoteCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // The label is localized on each call, so it follows the current language.
            var text = WireCommonLocalizationDictionary.CanalCutting.GetLocalizedString();
            var command = new MenuCommand(_cadCommand, text);

            return new List<MenuCommand> { command };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Two or more selected objects disable the entry, even if all of them are notes.
            return objects.Count == 1 && objects.First() is IScsTraceCutNote;
        }
    }
}
