/*
 * Light-calculation menu builder paired with the KI CAD command; its support check uses
 * ElRoomExtension.KiCalcLightService, read on first access and cached in its field, while the
 * injected service supplies the menu label.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

[CommandBuilder]
public sealed class CalcLightKiCommandBuilder : CalcLightCommandBuilderBase
{
    private ILightCalcService? _lightCalcService;

    public CalcLightKiCommandBuilder(ICalcLightKiCadCommand cadCommand, IElLightingCalcService lightCalcService)
        : base(cadCommand, lightCalcService)
    {
    }

    public override ILightCalcService LightCalcService => _lightCalcService ??= ElRoomExtension.KiCalcLightService;

    public override string Name => nameof(CalcLightKiCommandBuilder);
}
