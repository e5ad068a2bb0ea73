/*
 * Opens the markable-mask selection for ScsGroupCordsMask, seeded with the group port's current
 * Mask, and returns whatever the selection service gives back.
 */
using Prisarix.CAE.UI.Markable;
using Prisarix.Kit.Editors;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Ports;

public sealed class ScsGroupPortCordsMaskEditor : ISelectObjectEditorSelector
{
    private readonly ScsGroupPort _scsGroupPort;
    private readonly ISelectMarkableMaskService _selectMarkableMaskService;

    public ScsGroupPortCordsMaskEditor(ScsGroupPort scsGroupPort, ISelectMarkableMaskService selectMarkableMaskService)
    {
        Guard.ThrowIf.Argument.IsNull(selectMarkableMaskService, nameof(selectMarkableMaskService));
        Guard.ThrowIf.Argument.IsNull(scsGroupPort, nameof(scsGroupPort));

        _scsGroupPort = scsGroupPort;
        _selectMarkableMaskService = selectMarkableMaskService;
    }

    public object Select()
    {
        var currentMask = _scsGroupPort.Mask;
        // The chosen mask is returned as an object and is not stored on the port here.
        var mask = _selectMarkableMaskService.Select(typeof(ScsGroupCordsMask), currentMask);
        return mask;
    }
}
