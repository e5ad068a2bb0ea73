using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.OPS;

[Component]
public sealed class OpsNoteInstallService : IOpsNoteInstallService {
    /// <summary>
    /// Each dependency is checked for null, so a missing one fails at construction and not later in
    /// use.
    /// </summary>
    public OpsNoteInstallService(IOpsProjectSettingsService opsProjectSettingsService,
        INoteService noteService, IAcadDBSetter acadDBSetter, IAcadNetFactory netFactory) {
        Guard.ThrowIf.Argument.IsNull(opsProjectSettingsService, "opsProjectSettingsService");
        Guard.ThrowIf.Argument.IsNull(noteService, "noteService");
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, "acadDBSetter");
        Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
        _opsProjectSettingsService = opsProjectSettingsService;
        _noteService = noteService;
        _acadDBSetter = acadDBSetter;
        _netFactory = netFactory;
    }

    private readonly IOpsProjectSettingsService _opsProjectSettingsService;
    private readonly INoteService _noteService;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IAcadNetFactory _netFactory;

    /// <summary>
    /// The user picks a note pattern; a note of it is then placed at every object of the current
    /// sheet the pattern is valid for. Nothing happens when no project is open, when the note limit
    /// is reached or when the choice is cancelled.
    /// </summary>
    public void InstallNotes() {
        if (!_opsProjectSettingsService.IsProjectOpened)
            return;
        if (!_noteService.CheckNoteCountIfNotLcm())
            return;

        var patternItem = _noteService.UserSelect();
        if (patternItem == null)
            return;

        var net = _netFactory.NewNet();
        net.Load(_acadDBSetter.GetCurrentPaperId());
        foreach (var obj in net.Nodes.OfType<IAcadObject>().ToList()) {
            if (patternItem.IsValidForObject(obj))
                _noteService.MakeNote(obj, patternItem);
        }
    }
}
