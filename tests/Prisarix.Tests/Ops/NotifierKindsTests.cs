/*
 * Puts notifiers of each catalogue kind into rooms with a known notification method and reads the
 * results of the notifier group's child checks. It then computes a notifier's sound maximum with
 * and without a frequency correction. A room's notifiers are exactly those passed to Room, because
 * its area lookup returns them. Each child check runs only when Child picks it, so setups made
 * after one check has run reach only the checks picked later.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Notification;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// A notifier's catalogue kind and mount as the notifier checks of the OPS check group and its sound levels read them:
    /// in a room notified by sound its sound and sound-and-light notifiers are right and in one notified by voice only its
    /// voice notifiers (the notification method check, over the rooms' notification targets); a ceiling-mounted sound-and-
    /// light notifier stands at the room's height (the height check); a voice notifier's levels take the listener's
    /// frequency correction, other kinds' do not.
    /// </summary>
    public sealed class NotifierKindsTests
    {
        [Fact]
        public void The_checks_judge_each_kind_by_the_rooms_notification_method_and_a_ceiling_notifier_by_the_rooms_height()
        {
            var rooms = new FireZoneRooms();
            var soundRoom = Room(rooms, "1", FireAlarmNotificationMethod.SoundAlarm,
                Notifier("О1", OpsNotifierTypeEnum.Sound), Notifier("О2", OpsNotifierTypeEnum.SoundAndLight));
            var misplaced = Notifier("О4", OpsNotifierTypeEnum.Sound);
            // Room 2 is notified by voice only, so the sound notifier О4 in it is the one
            // misplaced notifier; room 1 takes both its sound and its sound-and-light notifiers.
            Room(rooms, "2", FireAlarmNotificationMethod.VoiceAlarm, Notifier("О3", OpsNotifierTypeEnum.Voice), misplaced);
            var zones = new Mock<IOpsWarningZoneProvider>();
            var zone = new OpsWarningZoneInfo("СОУЭ-1", FireAlarmNotificationMethod.SoundAlarm);
            // Every object asked about is reported in the same warning zone.
            zones.Setup(z => z.TryGetWarningZone(It.IsAny<IExtensionableObject>(), out zone)).Returns(true);
            var group = new OpsNotifierChecks(rooms.Net.Object,
                ImmutableArray.Create<IOpsNotificationTargetBuilder>(new OpsRoomNotificationTargetBuilder(zones.Object)));

            var method = Child<OpsNotifierNotificationMethodCheck>(group);
            // The counts are per room, not per notifier: four notifiers give one passing room and
            // one failing, and the failure names only О4.
            Assert.Equal(1, method.CountSuccObject);
            Assert.Equal(1, method.CountErrorObject);
            Assert.Same(misplaced, Assert.Single(Assert.Single(method.ErrorList).ErrorObject));

            // A sound-and-light notifier on the ceiling of the 3 m room, mounted at 2.5 m.
            var ceiling = new Mock<AcadNode>(rooms.Net.Object);
            // The mocked AcadNode, built over the rooms' net, is also made an IOpsNotifier for the
            // height check.
            var notifier = ceiling.As<IOpsNotifier>();
            notifier.SetupGet(n => n.Db).Returns(new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.SoundAndLight, MountType = OpsNotifierMountType.Ceiling });
            notifier.SetupGet(n => n.MountingHeightMm).Returns(2500);
            notifier.SetupGet(n => n.AreaContours).Returns(new List<IAreaContour> { soundRoom });
            // Mounted at 2500 mm under a 3000 mm room height, the ceiling notifier is 500 mm off,
            // which the height check reports as one error.
            soundRoom.RoomHeightMm = 3000;
            // The net now returns only this notifier, so the height check sees it alone; the
            // method check has already run and is unaffected.
            rooms.Net.Setup(n => n.GetNodes<IOpsNotifier>()).Returns(new List<IOpsNotifier> { notifier.Object });
            var height = Child<OpsNotifierHeightCheck>(group);
            Assert.Equal(1, height.CountErrorObject);
        }

        [Fact]
        public void A_voice_notifiers_levels_take_the_listeners_frequency_correction()
        {
            // Only the 2000 Hz band has a correction, of −3.
            var corrections = Mock.Of<IOpsFrequencyCorrectionProvider>(p => p.GetCorrection(SoundFrequency.Hz2000) == -3);
            double MaxAt2000(OpsNotifierTypeEnum kind)
            {
                var notifier = new Mock<IOpsNotifier>();
                notifier.SetupGet(n => n.Db).Returns(new DbOpsNotifier { NotifierType = kind, MaxSoundLevel = 85 });
                notifier.SetupGet(n => n.NotifiersCount).Returns(1);
                return new OpsNotifierFrequencyLevels(notifier.Object, corrections).GetSoundMax(SoundFrequency.Hz2000);
            }

            // A voice notifier's 85 at 2000 Hz drops by 3 to 82; a sound notifier keeps the
            // catalogue 85.
            Assert.Equal(82, MaxAt2000(OpsNotifierTypeEnum.Voice));
            Assert.Equal(85, MaxAt2000(OpsNotifierTypeEnum.Sound));
        }

        private static CaeBaseCheck Child<T>(CaeBaseCheck group)
        {
            // Single fails unless the group holds exactly one child of type T; results are read
            // from the child after its DoCheck.
            var check = group.GetChildren<CaeBaseCheck>().Single(child => child is T);
            check.DoCheck();
            return check;
        }

        private static RoomContour Room(FireZoneRooms rooms, string name, FireAlarmNotificationMethod method, params IOpsNotifier[] notifiers)
        {
            var room = rooms.Room(name, OpsFpInstallAlgorithms.AlgorithmNo);
            room.GetExtension<OpsRoomExtension>().FireAlarmNotificationMethod = method;
            // The area lookup matches only this room, the notifier type and the flag true.
            rooms.AreaData.Setup(a => a.GetObjectsInsideArea(room, typeof(IOpsNotifier), true)).Returns(notifiers.Cast<IAreaObject>().ToList());
            return room;
        }

        private static IOpsNotifier Notifier(string label, OpsNotifierTypeEnum kind)
        {
            var notifier = new Mock<IOpsNotifier>();
            // As is called before Object is first read, as Moq requires, so the notifier also
            // implements IAcadNode; its label is set through IOpsDevice.
            notifier.As<IAcadNode>();
            notifier.SetupGet(n => n.Db).Returns(new DbOpsNotifier { NotifierType = kind });
            notifier.As<IOpsDevice>().SetupGet(n => n.Label).Returns(label);
            return notifier.Object;
        }
    }
}
