/*
 * Binds the opposite-sensor context menu pieces to concrete types. A command builder is keyed to
 * OpsRadioTwoBlockSender, reports the wireless opposite sensor type, and takes the radio select
 * command. Two select commands follow, one for the optoelectronic two-block complex and one for
 * the radio complex. Each passes its services to the shared generic base and sets only its command
 * name.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.GuardAlarm;
using Prisarix.OPS.Interfaces.Services;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor;

[CommandBuilder]
public sealed class SelectOppositeSensorCommandBuilderRadioSender : SelectOppositeSensorCommandBuilderBase<OpsRadioTwoBlockSender>
{
    /// <summary>
    /// The builder depends on ISelectRadioOppositeSensorCadCommand, the interface
    /// SelectRadioOppositeSensorCadCommand below implements, so menus built for radio senders point
    /// at the radio command.
    /// </summary>
    public SelectOppositeSensorCommandBuilderRadioSender(ISelectRadioOppositeSensorCadCommand cadCommand)
        : base(cadCommand)
    {
    }

    protected override ComplexSensorType SensorType => ComplexSensorType.WirelessOppositeSensor;

    public override string Name => nameof(SelectOppositeSensorCommandBuilderRadioSender);
}

[CadCommand]
public sealed class SelectOptoelectronicOppositeSensorCadCommand :
    SelectOppositeSensorCadCommandBase<OpsOptoelectronicActiveTwoBlockComplex>, ISelectOptoelectronicOppositeSensorCadCommand
{
    public SelectOptoelectronicOppositeSensorCadCommand(
        ICreateComplexSensorService service,
        ICadOpenService openService)
        : base(service, openService)
    {

    }

    public override string Name => "SELECT_OPTOELECTRONIC_OPPOSITE_SENSOR";
}

[CadCommand]
public sealed class SelectRadioOppositeSensorCadCommand :
    SelectOppositeSensorCadCommandBase<OpsRadioTwoBlockComplex>, ISelectRadioOppositeSensorCadCommand
{
    public SelectRadioOppositeSensorCadCommand(
        ICreateComplexSensorService service,
        ICadOpenService openService)
        : base(service, openService)
    {
    }

    public override string Name => "SELECT_RADIO_OPPOSITE_SENSOR";
}
