using System.Linq;
using Moq;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The power checks of the OPS root check's electric group on reserve power supplies: the battery capacity divided
    /// by the assurance factor covers the capacity the alarm and the standby modes need (each shortfall its own error),
    /// the rated output current (A) covers the alarm and standby currents of the connected devices (mA), a supply with
    /// no catalogue record is not checked, and a supply that holds batteries has a battery chosen.
    /// </summary>
    public sealed class PowerSupplyChecksTests
    {
        [Fact]
        public void A_supply_short_of_capacity_or_current_in_a_mode_and_one_without_its_battery_are_errors()
        {
            var net = new OpsNet();
            Supply(net, "РИП-1", capacity: 7, factor: 1.25, alarmAh: 0.5, standbyAh: 5.6, alarmMa: 1500, standbyMa: 300, battery: true);
            var short1 = Supply(net, "РИП-2", capacity: 7, factor: 1.25, alarmAh: 5.7, standbyAh: 5.61, alarmMa: 1501, standbyMa: 1600, battery: false);
            Supply(net, "РИП-3", capacity: 0, factor: 1, alarmAh: 1, standbyAh: 1, alarmMa: 9000, standbyMa: 9000, battery: false, db: false);
            var root = new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>());

            var capacity = OpsNet.Run(root, "OpsReservePowerSupplyCapacityCheck");
            Assert.Equal(1, capacity.CountSuccObject);
            Assert.Equal(new[] { short1, short1 }, capacity.ErrorList.Select(error => error.ErrorObject.Single()));
            Assert.Equal(2, capacity.CountErrorObject);

            var current = OpsNet.Run(root, "OpsReservePowerSupplyCurrentCheck");
            Assert.Equal(1, current.CountSuccObject);
            Assert.Equal(new[] { short1, short1 }, current.ErrorList.Select(error => error.ErrorObject.Single()));

            var batteries = OpsNet.Run(root, "OpsSetBatteryTest");
            Assert.Equal(1, batteries.CountSuccObject);
            Assert.Same(short1, Assert.Single(batteries.ErrorList).ErrorObject.Single());
            Assert.Contains("РИП-2", batteries.ErrorList[0].ErrorMsg);
        }

        private static IOpsReservePowerSupply Supply(OpsNet net, string label, double capacity, double factor, double alarmAh,
            double standbyAh, double alarmMa, double standbyMa, bool battery, bool db = true)
        {
            var supply = OpsNet.Of<IOpsReservePowerSupply>();
            supply.SetupGet(s => s.Db).Returns(db ? new DbOpsReservePowerSupply { RatedOutputCurrent = 1.5 } : null);
            supply.SetupGet(s => s.Capacity).Returns(capacity);
            supply.SetupGet(s => s.AssuranceFactor).Returns(factor);
            supply.SetupGet(s => s.CapacityAlarm).Returns(alarmAh);
            supply.SetupGet(s => s.CapacityStandBy).Returns(standbyAh);
            supply.SetupGet(s => s.Ialarm).Returns(alarmMa);
            supply.SetupGet(s => s.IstandBy).Returns(standbyMa);
            var compartment = supply.As<IBatteryCompartment>();
            compartment.SetupGet(s => s.HasBatteries).Returns(db);
            compartment.SetupGet(s => s.Battery).Returns(battery ? new DbOpsStorageBattery() : null);
            compartment.SetupGet(s => s.Label).Returns(label);
            return net.Add(supply);
        }
    }
}
