/*
 * Connects the CAD host to the rest of the program. The component forwards id lookups, console
 * output, number prompts, zooming, the current document's space check and silent-mode switching to
 * injected services. It also exposes a license value through ILcm. Initialize publishes the
 * instance through ProjectInfoService.Lcm and registers an extra license checker, and Activate
 * marks the CAD as loaded. The only state of its own is IsCadLoaded.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.ModuleBase;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Licensing.DemonstrationCheck;
using Prisarix.Platform.Project;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;
#pragma warning disable CS0436

[SuppressMessage("ReSharper", "CommentTypo")]
[SuppressMessage("ReSharper", "IdentifierTypo")]
[SuppressMessage("ReSharper", "StringLiteralTypo")]
[Component]
public sealed class AcadArxService : CwComponent, ILcm, IAcadArxService {
    private readonly IWoFactory _woFactory;
    private readonly IAcadHighlightManager _acadHighlightManager;
    private readonly ICwCadDocService _cwCadDocService;
    private readonly IAcadWoLinker _acadWoLinker;
    private readonly ILicenseService _licenseService;
    private readonly ICwProtectionManager _protectionService;
    private readonly IDemonstrationChecker _checker;

    /// <summary>
    /// Besides publishing this instance, adds a CadEmbededLicenseChecker built from the protection
    /// manager and the demonstration checker; those two fields are read nowhere else in the class.
    /// </summary>
    public override void Initialize() {
        ProjectInfoService.Lcm = this;
        _licenseService.AddChecker(new CadEmbededLicenseChecker(_protectionService, _checker));
    }

    public override void Activate() {
        // IsCadLoaded stays false from construction until Activate runs, and nothing in the class
        // sets it back.
        IsCadLoaded = true;
    }

    public AcadArxService(
        IWoFactory woFactory,
        IAcadHighlightManager acadHighlightManager,
        ICwCadDocService cwCadDocService,
        IAcadWoLinker acadWoLinker,
        ILicenseService licenseService,
        ICwProtectionManager protectionService,
        IDemonstrationChecker checker
        ) {
        Guard.ThrowIf.Argument.IsNull(checker);
        Guard.ThrowIf.Argument.IsNull(protectionService);
        Guard.ThrowIf.Argument.IsNull(woFactory);
        Guard.ThrowIf.Argument.IsNull(acadHighlightManager);
        Guard.ThrowIf.Argument.IsNull(cwCadDocService);
        Guard.ThrowIf.Argument.IsNull(acadWoLinker);
        Guard.ThrowIf.Argument.IsNull(licenseService);

        _woFactory = woFactory;
        _acadHighlightManager = acadHighlightManager;
        _cwCadDocService = cwCadDocService;
        _acadWoLinker = acadWoLinker;
        _licenseService = licenseService;
        _protectionService = protectionService;
        _checker = checker;
    }

    public bool IsCadLoaded { get; private set; }

    public ObjectId getObjectIdByGlobalId(GlobalId id) {
        // Only the handle part of the GlobalId takes part in the lookup, so the result equals
        // getObjectIdByHandleId(id.handle).
        return _woFactory.GetIdByHandle(id.handle);
    }

    public ObjectId getObjectIdByHandleId(HandleId id) {
        return _woFactory.GetIdByHandle(id);
    }

    public HandleId getGlobalIdByObjectId(ObjectId id) {
        return _woFactory.GetHandleById(id);
    }
    public void acadConsoleWrite(string message) {
        _acadHighlightManager.AcadConsolePrint(message);
    }

    public double acadGetDouble(string message) {
        return _acadHighlightManager.AcadGetReal(message);
    }

    public void zoomAll() {
        // Pending Windows Forms messages are processed on this thread before the zoom is issued.
        System.Windows.Forms.Application.DoEvents();
        _cwCadDocService.ZoomAll();
    }

    public bool isModalSpaceOfCurrentDoc() {
        return _cwCadDocService.IsModalSpace();
    }

    public void setSilentMode(bool sMode) {
        _acadWoLinker.SetSilentMode(sMode);
    }

    /// <summary>
    /// Explicit ILcm member; every read calls CheckLicense again and nothing is cached.
    /// </summary>
    LicenseValue ILcm.LicenseValue => _licenseService.CheckLicense();
}
