/*
 * Command that creates curve connectors through the object factory, one after another. Invoke
 * first checks the current document's space; if the check fails, it reports an error and stops.
 * Otherwise it loops, requesting a fresh net and a new connector on each pass until the factory
 * returns an empty list.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.Commands;

/// <summary> Команда добавления проводящей линии. </summary>
[CadCommand]
public sealed class AddCurveTrace : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages? _caeErrorMessages;
    private readonly IAcadNetFactory _acadNetFactory;
    private readonly IWoObjectFactory _woObjectFactory;

    public AddCurveTrace(IAcadArxService acadArxService, ICaeErrorMessages? caeErrorMessages, IAcadNetFactory acadNetFactory, IWoObjectFactory woObjectFactory)
    {
        Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
        Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
        Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
        Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _acadNetFactory = acadNetFactory;
        _woObjectFactory = woObjectFactory;
    }

    #region Implementation of ICadCommand

    /// <inheritdoc />
    public string Group => "CWP_TOOLBAR_CMDS";

    /// <inheritdoc />
    public string Name => "CW_CURVE_TRACE";

    /// <inheritdoc />
    public CadCommandTypeEnum Type => CadCommandTypeEnum.INVOKE;

    /// <inheritdoc />
    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages?.NotModalSpaceError();
            return;
        }

        // An empty result ends the loop; any non-empty result starts another creation pass.
        ReadOnlyList<IAcadNode> result;
        do
        {
            // A new net is requested on every pass rather than reused across passes.
            IAcadNet acadNet = _acadNetFactory.NewNet();

            // The explicit cast throws if the factory returns a different list type.
            result = (ReadOnlyList<IAcadNode>) _woObjectFactory.CreateCurveConnector(acadNet);
        }
        while (!result.IsEmpty);
    }

    #endregion
}
