using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Net;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.OpsContours;
using Prisarix.Utils.Point3d;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// Rooms of a fire alarm net for the fire zone tests: real room contours with the OPS room extension as their child,
    /// 6 x 4 m, on a Moq'd net whose stored contour holds one zone rectangle of the room's size, and point detectors placed in the rooms.
    /// </summary>
    internal sealed class FireZoneRooms
    {
        public Mock<IAcadNet> Net { get; } = new Mock<IAcadNet>();
        public Mock<IModelAreaData> AreaData { get; } = new Mock<IModelAreaData>();
        private readonly List<IRoomContour> _rooms = new List<IRoomContour>();

        private static readonly Point3d[] Corners =
        {
            new Point3d(0, 0, 0), new Point3d(6000, 0, 0), new Point3d(6000, 4000, 0), new Point3d(0, 4000, 0),
        };

        public FireZoneRooms()
        {
            var contour = new Mock<IWoCadContour>();
            contour.SetupGet(c => c.ContourRectArray).Returns(new[] { "1" });
            contour.Setup(c => c.ContourRectVertexArray(0)).Returns(Corners);
            var data = new Mock<IObjectData>();
            data.SetupGet(d => d.WoContour).Returns(contour.Object);
            var access = new Mock<IObjectDataAccessComponent>();
            access.Setup(a => a.GetObjectDataAccess(It.IsAny<GlobalId>())).Returns(data.Object);
            Net.SetupGet(n => n.ObjectDataAccess).Returns(access.Object);
            Net.SetupGet(n => n.ModelAreaData).Returns(AreaData.Object);
            Net.Setup(n => n.GetNodes<IRoomContour>()).Returns(_rooms);
        }

        public RoomContour Room(string name, OpsFpInstallAlgorithms algorithm, params IOpsFirePointSensor[] sensors)
        {
            var room = new RoomContour(Net.Object) { RoomName = name };
            room.CurvePnts.AddRange(Corners);
            room.ContentList.Add(new OpsRoomExtension(Net.Object) { FireSensorAlgorithm = algorithm });
            room.AreaObjects.AddRange(sensors);
            _rooms.Add(room);
            return room;
        }

        /// <summary>
        /// A point detector at (x, y) mm in a room's volume or another install place, of a kind and addressing, with a 5 m
        /// zone radius, a catalogue name and a label.
        /// </summary>
        public static IOpsFirePointSensor Sensor(OpsFirePointSensorTypeEnum type, OpsAddressAnnunciatorTypeEnum address,
            OpsFpsInstPlace place = OpsFpsInstPlace.Room, double x = 1000, double y = 1000, string name = "ИП", string label = "")
        {
            var db = new DbOpsFirePointSensor { FirePointSensorType = type, AddressType = address, DbName = name };
            var sensor = new Mock<IOpsFirePointSensor>();
            sensor.SetupGet(s => s.Db).Returns(db);
            sensor.As<IOpsFireSensor>().SetupGet(s => s.Db).Returns(db);
            sensor.As<IOpsAnnunciator>().SetupGet(s => s.Db).Returns(db);
            sensor.As<IOpsDevice>().SetupGet(s => s.Db).Returns(db);
            sensor.As<IAcadNode>();
            sensor.SetupGet(s => s.InstalationPlace).Returns(place);
            sensor.SetupGet(s => s.AreaPosition).Returns(new Point3d(x, y, 0));
            sensor.SetupGet(s => s.ZoneRadius).Returns(5);
            sensor.As<IOpsFireSensor>().SetupGet(s => s.Label).Returns(label);
            return sensor.Object;
        }
    }
}
