using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Platform.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The power checks of the OPS root check's electric group on reserve power supplies: the battery capacity divided
    /// by the assurance factor covers the capacity the alarm and the standby modes need (each shortfall its own error),
    /// the rated output current (A) covers the alarm and standby currents of the connected devices (mA), a supply with
    /// no catalogue record is not checked, and a supply that holds batteries has a battery chosen. A supply's capacity
    /// comes from its chosen battery: batteries in parallel add their capacities, in series they keep one battery's. A supply
    /// asks the platform's container for its services when it is made, so the test sets the container (as the SCS
    /// admissibility test does) and runs in that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class PowerSupplyChecksTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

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

        [Fact]
        public void Two_batteries_in_parallel_cover_twice_the_standby_capacity_of_two_in_series()
        {
            var net = new OpsNet();
            var database = new Mock<IModelDatabase>();
            net.Net.SetupGet(n => n.DatabaseObjects).Returns(database.Object);
            database.Setup(d => d.GetDataObject(typeof(DbOpsReservePowerSupply), 1))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == new DbOpsReservePowerSupply { DbId = 1 }));
            database.Setup(d => d.GetDataObject(typeof(DbOpsStorageBattery), 2))
                .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == new DbOpsStorageBattery { DbId = 2, Capacity = 7 }));

            // a supply and its battery find their records through the tables of their empty objects, as in the program
            var emptySupply = DbOpsReservePowerSupply.EmptyObjRef;
            var emptyBattery = DbOpsStorageBattery.EmptyObjRef;
            new DbOpsReservePowerSupply().SetEmptyObject(new DbOpsReservePowerSupply());
            new DbOpsStorageBattery().SetEmptyObject(new DbOpsStorageBattery());
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                // 400 mA for 24 hours takes 9.6 Ah: two 7 Ah batteries in parallel give 14 Ah, in series 7 Ah
                OpsReservePowerSupply Rip(OpsBatteryConnectType connection) => new OpsReservePowerSupply(net.Net.Object)
                {
                    DbId = 1, BatteryDbId = 2, BatteryCount = 2, BatteryConnectType = connection, IstandBy = 400,
                };
                var parallel = Rip(OpsBatteryConnectType.Parallel);
                var series = Rip(OpsBatteryConnectType.Serial);
                net.Net.Setup(n => n.GetNodes<IOpsReservePowerSupply>()).Returns(new List<IOpsReservePowerSupply> { parallel, series });

                var check = new OpsReservePowerSupplyCapacityCheck(net.Net.Object);
                check.DoCheck();

                Assert.Equal(1, check.CountSuccObject);
                Assert.Same(series, Assert.Single(check.ErrorList).ErrorObject.Single());
            }
            finally
            {
                ContainerField.SetValue(null, saved);
                new DbOpsReservePowerSupply().SetEmptyObject(emptySupply);
                new DbOpsStorageBattery().SetEmptyObject(emptyBattery);
            }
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
