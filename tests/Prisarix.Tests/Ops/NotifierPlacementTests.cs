using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SensorInstaller;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS device creator (a module platform component listening to the drawing's object creation) on a new notifier:
    /// it takes the notifier height of the application settings, and a sound notifier in a room is fitted to the room's
    /// usable height (the room height less a raised ceiling): on a wall at least 150 mm below it, free mounted at it; a
    /// light notifier keeps the settings' height. The notifier is saved once.
    /// </summary>
    public sealed class NotifierPlacementTests
    {
        [Fact]
        public void A_new_sound_notifier_is_fitted_under_the_usable_room_height_and_a_light_one_keeps_the_setting()
        {
            var rooms = new FireZoneRooms();
            var room = rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmNo);
            room.RoomHeightMm = 3000;
            var extension = room.GetExtension<OpsRoomExtension>();
            extension.HasRaisedCeil = true;
            extension.RaisedCeilHeightMm = 400;
            var settings = new Mock<IOpsAppSettingService>();
            settings.SetupGet(s => s.SensorInstData).Returns(new OpsSensorInstData { NotifierHeightMm = 2500 });
            var created = new Mock<IObjectCreatorNotifier>();
            var creator = new OpsDeviceCreator(Mock.Of<IOpsMultiLetterProvider>(), created.Object, settings.Object,
                Mock.Of<IWoFactory>(), Mock.Of<IWoBankCollection>(), Mock.Of<IAcadNetFactory>());
            creator.Initialize();

            double Placed(OpsNotifierTypeEnum kind, OpsNotifierMountType mount)
            {
                var notifier = new Mock<IOpsNotifier>();
                notifier.SetupProperty(n => n.MountingHeightMm);
                notifier.SetupGet(n => n.Db).Returns(new DbOpsNotifier { NotifierType = kind, MountType = mount });
                notifier.SetupGet(n => n.AreaContours).Returns(new List<IAreaContour> { room });
                created.Raise(c => c.DoObjectCreated += null, new ObjectArg(notifier.Object));
                notifier.Verify(n => n.Save(), Times.Once);
                return notifier.Object.MountingHeightMm;
            }

            Assert.Equal(2450, Placed(OpsNotifierTypeEnum.Sound, OpsNotifierMountType.OnWall));
            Assert.Equal(2600, Placed(OpsNotifierTypeEnum.SoundAndLight, OpsNotifierMountType.FreeMounting));
            Assert.Equal(2500, Placed(OpsNotifierTypeEnum.Light, OpsNotifierMountType.OnWall));
            extension.HasRaisedCeil = false;
            Assert.Equal(2500, Placed(OpsNotifierTypeEnum.Speech, OpsNotifierMountType.OnWall));
        }
    }
}
