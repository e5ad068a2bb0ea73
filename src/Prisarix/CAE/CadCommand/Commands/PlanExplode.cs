/*
 * A CAD command that explodes a plan through PlanExploderToCadDwg. Each run builds a new exploder
 * from the injected message box, command, document, exploder and file services. It also builds a
 * PlanExplodeSetuper around a new parameters form and the same exploder service, then passes the
 * setuper to PlanExplode. The services are checked once in the constructor, while the exploder,
 * setuper and form are created per invocation, so none of them carries over between runs.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.DwgExploder;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Декомпозиция плана(расчетки).
/// </summary>
[CadCommand]
public sealed class PlanExplode : ICadCommand
{
    private readonly IAcadCmdService _acadCmdService;
    private readonly ICwCadDocService _cwCadDocService;
    private readonly ICwCadExploder _cwCadExploder;
    private readonly IFileHelper _fileHelper;
    private readonly IMessageBox _messageBox;

    public PlanExplode(
        IMessageBox messageBox,
        IAcadCmdService acadCmdService,
        ICwCadDocService cwCadDocService,
        ICwCadExploder cwCadExploder,
        IFileHelper fileHelper)
    {
        Guard.ThrowIf.Argument.IsNull(fileHelper);
        Guard.ThrowIf.Argument.IsNull(cwCadDocService);
        Guard.ThrowIf.Argument.IsNull(cwCadExploder);
        Guard.ThrowIf.Argument.IsNull(cwCadExploder);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        Guard.ThrowIf.Argument.IsNull(acadCmdService);

        _messageBox = messageBox;
        _acadCmdService = acadCmdService;
        _cwCadDocService = cwCadDocService;
        _cwCadExploder = cwCadExploder;
        _fileHelper = fileHelper;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_PLAN_EXPLODE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNet;

    public void Invoke()
    {
        // The exploder receives the same service instances that the command holds.
        var planExplodeToCadDwg =
            new PlanExploderToCadDwg(_messageBox, _acadCmdService, _cwCadDocService, _cwCadExploder, _fileHelper);
        var setuper = new PlanExplodeSetuper(new ExplodeParametersForm(), _cwCadExploder);
        planExplodeToCadDwg.PlanExplode(setuper);
    }
}
