/*
 * Sets up rooms with zones, algorithms and detectors through FireZoneRooms, builds OpsFireCheck
 * over that net, runs one child check found by its class name and reads the names of the rooms it
 * reports. Unprotected also asserts the success count and that the error count matches the error
 * entries, so each test fixes both what fails and how many pass. The last test sets the algorithm
 * on a room's only zone and reads it back from the room's extension.
 */
using System.Linq;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.OpsContours;
using Xunit;
using static Prisarix.Tests.Ops.FireZoneRooms;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire zone rules that the fire alarm net checks rest on: which detectors of a room's zone count under the
    /// algorithms A, B and C (address and non-address counts never add up; a call point counts only under A; SD and
    /// combined devices and detectors of another install place are not in the zone), the 32 detectors a zone holds, and
    /// the coverage of the zone by the detectors' radii (two detectors at every point under algorithm C), and the area and
    /// rooms a zone may take.
    /// </summary>
    public sealed class FireZoneRulesTests
    {
        private const OpsAddressAnnunciatorTypeEnum Address = OpsAddressAnnunciatorTypeEnum.Adsress;
        private const OpsAddressAnnunciatorTypeEnum NoAddress = OpsAddressAnnunciatorTypeEnum.NotAdsress;

        [Fact]
        public void Algorithms_A_B_and_C_each_need_their_own_count_of_address_or_non_address_detectors()
        {
            var rooms = new FireZoneRooms();
            // A1 passes with one address smoke detector.
            rooms.Room("A1", OpsFpInstallAlgorithms.AlgorithmA, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address));
            // A3 passes with a single non-address Кнопка device, since algorithm A is the one
            // where it counts.
            rooms.Room("A3", OpsFpInstallAlgorithms.AlgorithmA, Sensor(OpsFirePointSensorTypeEnum.Кнопка, NoAddress));
            // A2's only detector has install place Ceil and is expected to drop out of the zone.
            rooms.Room("A2", OpsFpInstallAlgorithms.AlgorithmA, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, OpsFpsInstPlace.Ceil));
            rooms.Room("B1", OpsFpInstallAlgorithms.AlgorithmB, Sensor(OpsFirePointSensorTypeEnum.Кнопка, NoAddress));
            // Two non-address smoke detectors are enough for B2.
            rooms.Room("B2", OpsFpInstallAlgorithms.AlgorithmB, Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress),
                Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress));
            // B3 holds only an SD and a combined device, and neither counts.
            rooms.Room("B3", OpsFpInstallAlgorithms.AlgorithmB, Sensor(OpsFirePointSensorTypeEnum.SD, Address),
                Sensor(OpsFirePointSensorTypeEnum.ComboDevice, Address));
            // C1 fails: one address and one non-address detector do not add up.
            rooms.Room("C1", OpsFpInstallAlgorithms.AlgorithmC, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address),
                Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress));
            // C2 passes with one address detector and one of type AndDefAddress, so the latter
            // counts with address detectors.
            rooms.Room("C2", OpsFpInstallAlgorithms.AlgorithmC, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address),
                Sensor(OpsFirePointSensorTypeEnum.HeatPoint, OpsAddressAnnunciatorTypeEnum.AndDefAddress));

            // Each algorithm check counts only rooms of its own algorithm: eight rooms, yet two or
            // three are counted per check.
            Assert.Equal(new[] { "A2" }, Unprotected(Run(rooms, "OpsAlgorithmACheck"), succeeded: 2));
            Assert.Equal(new[] { "B1", "B3" }, Unprotected(Run(rooms, "OpsAlgorithmBCheck"), succeeded: 1));
            Assert.Equal(new[] { "C1" }, Unprotected(Run(rooms, "OpsAlgorithmCCheck"), succeeded: 1));
        }

        [Fact]
        public void A_zone_holds_at_most_32_detectors_and_call_points_do_not_count()
        {
            var rooms = new FireZoneRooms();
            // Room 1 has 33 detectors, one over the limit.
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmA, Enumerable.Range(0, 33)
                .Select(i => Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 100 + i * 150)).ToArray());
            // Room 2 has 34 devices, but only 32 detectors once the two ManualPushButton devices
            // are left out.
            rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmA, Enumerable.Range(0, 34)
                .Select(i => Sensor(i < 2 ? OpsFirePointSensorTypeEnum.ManualPushButton : OpsFirePointSensorTypeEnum.Smoke,
                    Address, x: 100 + i * 150)).ToArray());

            Assert.Equal(new[] { "1" }, Unprotected(Run(rooms, "OpsFireZoneLimitChecker"), succeeded: 1));
        }

        [Fact]
        public void Every_point_of_a_rooms_zone_must_lie_within_the_radius_of_enough_detectors()
        {
            var rooms = new FireZoneRooms();
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmA, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 3000, y: 2000));
            rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmA, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 500, y: 500));
            rooms.Room("3", OpsFpInstallAlgorithms.AlgorithmC, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 3000, y: 2000));
            rooms.Room("4", OpsFpInstallAlgorithms.AlgorithmC, Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 2000, y: 2000),
                Sensor(OpsFirePointSensorTypeEnum.Smoke, Address, x: 4000, y: 2000));
            // Room 5 has no algorithm and no detectors.
            rooms.Room("5", OpsFpInstallAlgorithms.AlgorithmNo);

            // Rooms 1, 4 and 5 are not reported, yet only two successes are counted. The single
            // detector that covers room 1 fails room 3, which is under algorithm C.
            Assert.Equal(new[] { "2", "3" }, Unprotected(Run(rooms, "OpsFireZoneChecker"), succeeded: 2));
        }

        [Fact]
        public void A_zone_of_one_room_covers_up_to_2000_m2_and_a_zone_of_several_up_to_five_rooms_and_500_m2()
        {
            var rooms = new FireZoneRooms();
            Room(rooms, "1", "1", 2000);
            // 2000.01 m² is just over the single-room limit, while 2000 m² exactly passes.
            Room(rooms, "2", "2", 2000.01);
            for (var i = 0; i < 3; i++)
                Room(rooms, "3." + i, "З3", 170);
            for (var i = 0; i < 2; i++)
                Room(rooms, "4." + i, "З4", 250);
            for (var i = 0; i < 6; i++)
                Room(rooms, "5." + i, "З5", 10);

            // Only rooms 1 and 2 are judged here; the zones of several rooms are left to the other
            // check.
            Assert.Equal(new[] { "2" }, Unprotected(Run(rooms, "OpsSingleRoomMaxSquareFireZoneCheck"), succeeded: 1));
            // Failing zones are reported room by room, and only one success is counted though zone
            // З4 holds two passing rooms.
            Assert.Equal(new[] { "3.0", "3.1", "3.2", "5.0", "5.1", "5.2", "5.3", "5.4", "5.5" },
                Unprotected(Run(rooms, "OpsComplexRoomsMaxSquareFireZoneCheck"), succeeded: 1));
        }

        [Fact]
        public void The_method_set_on_the_zone_of_a_whole_room_zone_becomes_the_rooms_method()
        {
            var extension = new FireZoneRooms().Room("1", OpsFpInstallAlgorithms.AlgorithmA).GetExtension<OpsRoomExtension>();

            // The change goes through the zone only; the room extension is never written directly.
            extension.RoomFireZones.Single().FireSensorAlgorithm = OpsFpInstallAlgorithms.AlgorithmC;

            Assert.Equal(OpsFpInstallAlgorithms.AlgorithmC, extension.FireSensorAlgorithm);
            Assert.Equal(OpsFpInstallAlgorithms.AlgorithmC, extension.RoomFireZones.Single().FireSensorAlgorithm);
        }

        private static void Room(FireZoneRooms rooms, string name, string zone, double squareMetres)
        {
            var room = rooms.Room(name, OpsFpInstallAlgorithms.AlgorithmA);
            // Rooms that share a zone label form one zone of several rooms.
            room.GetExtension<OpsRoomExtension>().RoomFireZoneLabel = zone;
            // the area the stored contour reports when the room is attached to the drawing, in mm²
            typeof(Prisarix.Acad.AcadContour).GetProperty(nameof(room.Area)).SetValue(room, squareMetres * 1e6);
        }

        private static CaeBaseCheck Run(FireZoneRooms rooms, string name)
        {
            // Child checks are found by their type's name, so renaming a check class breaks these
            // tests.
            var check = new OpsFireCheck(rooms.Net.Object).GetChildren<CaeBaseCheck>().Single(child => child.GetType().Name == name);
            // DoCheck fills ErrorList and the counts that Unprotected reads.
            check.DoCheck();
            return check;
        }

        private static string[] Unprotected(CaeBaseCheck check, int succeeded)
        {
            Assert.Equal(succeeded, check.CountSuccObject);
            Assert.Equal(check.ErrorList.Count, check.CountErrorObject);
            // Every reported object must be a RoomContour, or Cast throws; the names come out in
            // error order.
            return check.ErrorList.SelectMany(error => error.ErrorObject).Cast<CAE.RoomsAndFloors.RoomContour>()
                .Select(room => room.RoomName).ToArray();
        }
    }
}
