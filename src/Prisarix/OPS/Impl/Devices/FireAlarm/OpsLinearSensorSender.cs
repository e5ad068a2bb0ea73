/*
 * Implements the transmitting half of a linear fire sensor pair: it reports
 * ComplexSensorType.Transmitter and treats only an OpsLinearSensorReceiver as its opposite sensor.
 */
using Prisarix.Acad;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using System;

namespace Prisarix.OPS.Impl.Devices.FireAlarm
{
    [UgoType(5010, Version = Version, Text = ObjectLibOpsLocalizationDictionary.Device5010_Name)]
    [MainImplementedInterface(typeof(IOpsLinearSensorSender), DeviceCreateType.Schema)]
    public sealed class OpsLinearSensorSender : OpsLinearSensor, IOpsLinearSensorSender
    {
        public new const int Version = 21;

        public OpsLinearSensorSender(IAcadNet net)
            : base(net)
        {

        }

         public override Enum Image => OpsImages.OpsImages.AlarmLinearSensorSender;

        public ComplexSensorType SensorType => ComplexSensorType.Transmitter;

        /// <summary>
        /// Matching is by type alone, so any receiver counts, not one particular partner.
        /// </summary>
        public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsLinearSensorReceiver;
    }
}
