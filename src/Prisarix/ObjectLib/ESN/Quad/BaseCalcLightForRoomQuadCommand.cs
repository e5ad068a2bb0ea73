/*
 * Base for quad-menu commands that hand the applicability check and the execution to helper
 * objects built around the injected light calculation service. The command's name, label and
 * multi-object flag are also read from that service.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;
using Prisarix.ObjectLib.ESN.ElContours;

namespace Prisarix.ObjectLib.ESN.Quad;

internal abstract class BaseCalcLightForRoomQuadCommand : IQuadMenuCommand
{
    private readonly ILightCalcService _lightCalcService;

    // ReSharper disable once SuggestBaseTypeForParameter
    protected BaseCalcLightForRoomQuadCommand(ILightCalcService lightCalcService)
    {
        _lightCalcService = lightCalcService;
    }

    /// <inheritdoc />
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new checker is built on every call, and Invoke likewise builds a fresh action, so no
        // state is kept between calls.
        var scc = new CalcLightCommandSupportChecker(_lightCalcService);
        return scc.Support(objects);
    }

    /// <inheritdoc />
    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        var ac = new CalcLightCommandAction(_lightCalcService);
        ac.Invoke(objects);
    }

    /// <inheritdoc />
    public string Name => _lightCalcService.CommandName;

    /// <inheritdoc />
    public string Label => _lightCalcService.CommandText;

    /// <inheritdoc />
    public bool SupportMultipleObjects => _lightCalcService.SupportsMultiple;
}
