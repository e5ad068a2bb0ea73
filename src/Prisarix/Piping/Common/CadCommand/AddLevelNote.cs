/*
 * Adds a level mark note. In model space it asks the user to pick a leader. If one is picked, the
 * localized level text is attached to it through the note service. If nothing is picked, a
 * standalone level note is created instead, offset by the note service's NoteShift.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.CadCommand {
    [CadCommand]
    public sealed class AddLevelNote : ICadCommand {
        public AddLevelNote(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScaledSelectionService scaledSelectionService, INoteService noteService, IAcadTextNoteMgr acadTextNoteMgr) {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _scaledSelectionService = scaledSelectionService;
            _noteService = noteService;
            _acadTextNoteMgr = acadTextNoteMgr;
        }

        public string Group => "CWP_TOOLBAR_CMDS";

        public string Name => "CW_ADD_LEVELNOTE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Acad;

        public void Invoke() {
            if (!_acadArxService.isModalSpaceOfCurrentDoc()) {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }
            // The leading newline starts the prompt on its own command line.
            string promptString = "\n" + CaeProjectLocalizationDictionary.ВыберитеВыноску.GetLocalizedString();
            GlobalId spec = _scaledSelectionService.SelectWo(promptString);
            // A null id from the selection means no leader was picked, so the else branch creates
            // a standalone level note instead of failing.
            if (!spec.IsNull) {
                // OnSpecNote takes an array of target ids, so the single selected id is wrapped in
                // a one-item array.
                GlobalId[] targetId = { spec };
                string noteText = PipingCommonLocalizationDictionary.ВысотнаяОтметка.GetLocalizedString();
                _noteService.OnSpecNote(targetId, noteText);
            } else {
                // The same NoteShift from the note service sets the offset of the free level note.
                _acadTextNoteMgr.CreateLevelNote(_noteService.NoteShift);
            }
        }

        private readonly IAcadArxService _acadArxService;

        private readonly ICaeErrorMessages _caeErrorMessages;

        private readonly IScaledSelectionService _scaledSelectionService;

        private readonly INoteService _noteService;

        private readonly IAcadTextNoteMgr _acadTextNoteMgr;
    }
}
