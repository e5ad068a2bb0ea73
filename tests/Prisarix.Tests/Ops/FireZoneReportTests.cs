using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Xunit;
using static Prisarix.Tests.Ops.FireZoneRooms;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The rows of the OPS fire zone report, as its update command makes them for a floor's zones: one row a catalogue
    /// device of a zone, with the count and labels of its detectors, SD devices left out; the zone's columns filled on
    /// its first row only (the later rows sort by their first row's zone), and no rows for a zone whose rooms have no
    /// detector algorithm.
    /// </summary>
    public sealed class FireZoneReportTests
    {
        [Fact]
        public void A_zone_gives_one_row_a_detector_model_under_its_first_row_and_a_zone_without_algorithm_none()
        {
            var rooms = new FireZoneRooms();
            const OpsAddressAnnunciatorTypeEnum address = OpsAddressAnnunciatorTypeEnum.Adsress;
            rooms.Room("101", OpsFpInstallAlgorithms.AlgorithmB,
                Sensor(OpsFirePointSensorTypeEnum.Smoke, address, name: "ИП 212-45", label: "1.1"),
                Sensor(OpsFirePointSensorTypeEnum.HeatPoint, address, name: "ИП 101-1", label: "1.2"),
                Sensor(OpsFirePointSensorTypeEnum.Smoke, address, name: "ИП 212-45", label: "1.3"),
                Sensor(OpsFirePointSensorTypeEnum.SD, address, name: "СД", label: "1.4"));
            rooms.Room("102", OpsFpInstallAlgorithms.AlgorithmNo,
                Sensor(OpsFirePointSensorTypeEnum.Smoke, address, name: "ИП 212-45", label: "2.1"));
            var floor = new OpsFireZoneBuilder().BuildFireZones(rooms.Net.Object).FloorsZones.Single();

            var command = typeof(OpsFireZoneTableUpdateCmd).GetConstructors().Single();
            var update = (OpsFireZoneTableUpdateCmd)command.Invoke(command.GetParameters()
                .Select(p => ((Mock)System.Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object)
                .ToArray());
            var rows = (IReadOnlyList<OpsFireZoneTableRecord>)typeof(OpsFireZoneTableUpdateCmd)
                .GetMethod("GetRecords", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(FloorFireZones) }, null)
                .Invoke(update, new object[] { floor });

            Assert.Equal(new[] { "ИП 212-45|2|1.1, 1.3", "ИП 101-1|1|1.2" },
                rows.Select(row => $"{row.Annunciator}|{row.AnnunciatorCount}|{row.DeviceNumbers}"));
            Assert.Equal("101", rows[0].FireZone);
            Assert.Equal("101", rows[0].Rooms);
            Assert.NotEmpty(rows[0].FireZoneAlgorithm);
            Assert.Null(rows[1].FireZone);
            Assert.Equal("101", rows[1].GetFireZone());
            Assert.Equal("101", rows[1].GetRooms());
        }
    }
}
