/*
 * Offers the opposite-sensor menu entry when exactly one OpsLinearSensorReceiver is selected, and
 * runs the linear opposite-sensor command. SensorType Receiver picks the receiver label for the
 * menu text.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.FireAlarm;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню для выделение оппозитного приемника линейного комплекса
    /// </summary>
    [CommandBuilder]
    public sealed class SelectOppositeSensorCommandBuilderLinearReceiver:
        SelectOppositeSensorCommandBuilderBase<OpsLinearSensorReceiver>
    {
        protected override ComplexSensorType SensorType => ComplexSensorType.Receiver;

        /// <summary>
        /// Taking ISelectLinearOppositeSensorCadCommand ties this builder to the command bound to
        /// the linear complex type.
        /// </summary>
        public SelectOppositeSensorCommandBuilderLinearReceiver(ISelectLinearOppositeSensorCadCommand cadCommand) : base(cadCommand)
        {
        }

        public override string Name => "SelectOppositeSensorCommandBuilderLinearReceiver";
    }
}
