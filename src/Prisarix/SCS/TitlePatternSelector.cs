/*
 * Lets an object editor pick a trace cut through the note service and returns its name.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.Kit.Editors;

namespace Prisarix.SCS;

public class TitlePatternSelector : ISelectObjectEditorSelector
{
    private readonly INoteService _noteService;

    public TitlePatternSelector(INoteService noteService)
    {
        _noteService = noteService;
    }

    public object Select()
    {
        var res = _noteService.UserSelect(typeof(ScsTraceCut));
        // A null selection or name yields an empty string.
        return res?.Name ?? string.Empty;
    }
}
