/*
 * A CAD command that places a slope note. It first checks the current document through the ARX
 * service and reports an error if that check fails. It then asks the user to pick an object. A
 * picked object gets a slope note through the note service; when nothing is picked, the text note
 * manager creates a standalone incline note.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadCommand
{
    [CadCommand]
    public sealed class AddInclineNote : ICadCommand
    {
        public AddInclineNote(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScaledSelectionService scaledSelectionService,
                              INoteService noteService, IAcadTextNoteMgr acadTextNoteMgr)
        {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scaledSelectionService = scaledSelectionService;
            _noteService = noteService;
            _acadTextNoteMgr = acadTextNoteMgr;
        }

        public string Group => "CWP_TOOLBAR_CMDS";
        public string Name => "CW_ADD_INCLINENOTE";
        public CadCommandTypeEnum Type => CadCommandTypeEnum.AddInclineNote;

        public void Invoke()
        {
            // The command stops here, so no selection prompt appears when the check fails.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            var message = "\n" + CadToolwareLocalizationDictionary.УкажитеОбъект.GetLocalizedString();

            // A null id means no object was selected, which switches the command to the
            // standalone-note branch below.
            var selectedId = _scaledSelectionService.SelectWo(message);
            if (!selectedId.IsNull)
            {
                // The single selected id is wrapped in an array because OnSpecNote takes a
                // collection of objects.
                var centreLines = new[] { selectedId };
                _noteService.OnSpecNote(centreLines, PlatformLocalizationDictionary.Уклон);
            }
            else
            {
                // The standalone note uses the note service's current NoteShift, so both branches
                // share one offset setting.
                _acadTextNoteMgr.CreateInclineNote(_noteService.NoteShift);
            }
        }

        private readonly IAcadArxService _acadArxService;
        private readonly IAcadTextNoteMgr _acadTextNoteMgr;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly INoteService _noteService;
        private readonly IScaledSelectionService _scaledSelectionService;
    }
}
