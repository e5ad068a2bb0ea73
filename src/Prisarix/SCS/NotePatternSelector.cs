/*
 * Lets a property editor pick a note pattern by asking the note service for a user selection of
 * the PlainGroomedCables type.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.Kit.Editors;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS
{
    public class NotePatternSelector : ISelectObjectEditorSelector
    {
        private readonly INoteService _noteService;

        public NotePatternSelector(INoteService noteService)
        {
            _noteService = noteService;
        }

        public object Select()
        {
            var selectNotePattern = _noteService.UserSelect(typeof(PlainGroomedCables));
            // A null selection yields an empty string rather than null.
            return selectNotePattern == null ? string.Empty : selectNotePattern.Name;
        }
    }
}
