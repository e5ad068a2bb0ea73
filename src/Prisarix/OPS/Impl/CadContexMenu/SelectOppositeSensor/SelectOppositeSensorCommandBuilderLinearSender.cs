/*
 * Offers the opposite-sensor menu entry when exactly one OpsLinearSensorSender is selected, and
 * runs the linear opposite-sensor command. SensorType Sender picks the sender label for the menu
 * text.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.FireAlarm;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню для выделения оппозитного передатчика линейного комплекса
    /// </summary>
    [CommandBuilder]
    public sealed class SelectOppositeSensorCommandBuilderLinearSender :
        SelectOppositeSensorCommandBuilderBase<OpsLinearSensorSender>
    {
        protected override ComplexSensorType SensorType => ComplexSensorType.Sender;

        /// <summary>
        /// Taking ISelectLinearOppositeSensorCadCommand ties this builder to the command bound to
        /// the linear complex type.
        /// </summary>
        public SelectOppositeSensorCommandBuilderLinearSender(ISelectLinearOppositeSensorCadCommand cadCommand) : base(cadCommand)
        {
        }

        public override string Name => "SelectOppositeSensorCommandBuilderLinearSender";
    }
}
