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
}
