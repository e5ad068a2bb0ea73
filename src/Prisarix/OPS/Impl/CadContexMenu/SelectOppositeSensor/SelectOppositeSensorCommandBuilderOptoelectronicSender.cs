/*
 * Offers the opposite-sensor menu entry when exactly one OpsOptoelectronicActiveTwoBlockSender is
 * selected, and runs the command injected as ISelectOptoelectronicOppositeSensorCadCommand.
 * SensorType Sender picks the sender label for the menu text.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.GuardAlarm;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню для выделения оппозитного передатчика оптоэлектронного комплекса
    /// </summary>
    [CommandBuilder]
    public sealed class SelectOppositeSensorCommandBuilderOptoelectronicSender:
        SelectOppositeSensorCommandBuilderBase<OpsOptoelectronicActiveTwoBlockSender>
    {
        /// <summary>
        /// The injected interface decides which command the entry runs. The base class stores it
        /// and rejects null.
        /// </summary>
        public SelectOppositeSensorCommandBuilderOptoelectronicSender(ISelectOptoelectronicOppositeSensorCadCommand cadCommand) : base(cadCommand)
        {
        }

        protected override ComplexSensorType SensorType => ComplexSensorType.Sender;

        public override string Name => "SelectOppositeSensorCommandBuilderOptoelectronicSender";
    }
}
