/*
 * Runs the plan explode operation on the active plan's drawing, but only when the CAD platform is
 * CwCadPlatform. Do loads the plan's paper data first. It then builds a PlanExploderToCadDwg from
 * the injected message box, command service, document service, exploder and file helper. It also
 * builds a PlanExplodeSetuper around a new ExplodeParametersForm that shares the same exploder,
 * and runs the explode with that setuper.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.DwgExploder;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE.Project.DwgDocument;

public sealed class ExplodeDwgCommand : DwgCommand
{
    private readonly ICwCadDocService _docService;
    private readonly IMessageBox _messageBox;
    private readonly IAcadCmdService _acadCmdService;
    private readonly ICwCadExploder _cwCadExploder;
    private readonly IFileHelper _fileHelper;

    public ExplodeDwgCommand(
        ICaeApplication caeApplication,
        IAcadDBSetter acadDBSetter,
        ICwCadDocService docService,
        IMessageBox messageBox,
        IAcadCmdService acadCmdService,
        ICwCadExploder cwCadExploder,
        IFileHelper fileHelper
    ) :
        base(caeApplication, acadDBSetter)
    {
        Guard.ThrowIf.Argument.IsNull(cwCadExploder);
        Guard.ThrowIf.Argument.IsNull(fileHelper);
        Guard.ThrowIf.Argument.IsNull(docService);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(acadCmdService);
        _docService = docService;
        _messageBox = messageBox;
        _acadCmdService = acadCmdService;
        _cwCadExploder = cwCadExploder;
        _fileHelper = fileHelper;
    }

    /// <summary>
    /// Adds the platform check on top of the base Plan check. The base Enabled calls this override,
    /// so on other platforms the command is also disabled.
    /// </summary>
    public override bool Supported => base.Supported && CwPlatform.CadPlatform == CadPlatform.CwCadPlatform;

    public override void Do()
    {
        // The null-forgiving access relies on Do running only while the active document holds a
        // Plan. Paper data is loaded before the explode objects are created.
        DwgDoc!.LoadPaperData();
        var planDocExploder = new PlanExploderToCadDwg(_messageBox, _acadCmdService, _docService, _cwCadExploder,
            _fileHelper);
        var planDocExploderSetuper = new PlanExplodeSetuper(new ExplodeParametersForm(), _cwCadExploder);
        planDocExploder.PlanExplode(planDocExploderSetuper);
    }
}
