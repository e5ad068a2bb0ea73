/*
 * Offers the opposite-sensor menu entry when exactly one OpsOptoelectronicActiveTwoBlockReceiver
 * is selected, and runs the command injected as ISelectOptoelectronicOppositeSensorCadCommand.
 * SensorType Receiver picks the receiver label for the menu text.
 */
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.GuardAlarm;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    /// <summary>
    /// Билдер команд контекстного меню для выделение оппозитного приемника оптоэлектронного комплекса
    /// </summary>
    [CommandBuilder]
    public sealed class SelectOppositeSensorCommandBuilderOptoelectronicReceiver:
        SelectOppositeSensorCommandBuilderBase<OpsOptoelectronicActiveTwoBlockReceiver>
    {
        /// <summary>
        /// The injected interface decides which command the entry runs. The base class stores it
        /// and rejects null.
        /// </summary>
        public SelectOppositeSensorCommandBuilderOptoelectronicReceiver(ISelectOptoelectronicOppositeSensorCadCommand cadCommand) : base(cadCommand)
        {
        }

        protected override ComplexSensorType SensorType => ComplexSensorType.Receiver;

        public override string Name => "SelectOppositeSensorCommandBuilderOptoelectronicReceiver";
    }
}
