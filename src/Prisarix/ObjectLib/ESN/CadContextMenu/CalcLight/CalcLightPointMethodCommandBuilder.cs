/*
 * Light-calculation menu builder paired with the point-method CAD command; its support check uses
 * ElRoomExtension.PmCalcLightService, fetched on first access and kept in a field, while the
 * injected point-method service supplies the menu label.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

[CommandBuilder]
public sealed class CalcLightPointMethodCommandBuilder : CalcLightCommandBuilderBase
{
    private ILightCalcService? _lightCalcService;

    public CalcLightPointMethodCommandBuilder(ICalcLightPointMethodCadCommand cadCommand, IElPointMethodLightService lightCalcService)
        : base(cadCommand, lightCalcService)
    {
    }

    public override ILightCalcService LightCalcService => _lightCalcService ??= ElRoomExtension.PmCalcLightService;

    public override string Name => nameof(CalcLightPointMethodCommandBuilder);
}
