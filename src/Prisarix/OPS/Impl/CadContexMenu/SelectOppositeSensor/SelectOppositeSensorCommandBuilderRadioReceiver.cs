/*
 * Offers the opposite-sensor menu entry when exactly one OpsRadioTwoBlockReceiver is selected, and
 * runs the command injected as ISelectRadioOppositeSensorCadCommand. SensorType Receiver picks the
 * receiver label for the menu text.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.GuardAlarm;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню для выделения оппозитного приемника радиолучевого комплекса
    /// </summary>
    [CommandBuilder]
    public sealed class SelectOppositeSensorCommandBuilderRadioReceiver:
        SelectOppositeSensorCommandBuilderBase<OpsRadioTwoBlockReceiver>
    {
        /// <summary>
        /// The injected interface decides which command the entry runs. The base class stores it
        /// and rejects null.
        /// </summary>
        public SelectOppositeSensorCommandBuilderRadioReceiver(ISelectRadioOppositeSensorCadCommand cadCommand) : base(cadCommand)
        {
        }

        protected override ComplexSensorType SensorType => ComplexSensorType.Receiver;

        public override string Name => "SelectOppositeSensorCommandBuilderRadioReceiver";
    }
}
