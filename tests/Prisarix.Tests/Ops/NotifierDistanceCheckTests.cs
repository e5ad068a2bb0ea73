/*
 * Builds four rooms on one mocked net, each with two mocked sound notifiers on a line, then runs
 * only the voice distance child of the notifier checks and reads its counts and its single error.
 * Room sets a room's method and noise and hands its notifier pair to the area query. The gap comes
 * from X alone, since Y and height are the same for every notifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS check of the distance between adjacent voice notifiers, a child of the notifier checks that the OPS check
    /// group lists: in a voice-notified room two neighbouring sound notifiers stand at most 6 m apart, 16 m from 65 dBA of
    /// noise; a pair too far apart is an error against both notifiers, and rooms notified by sound are not checked.
    /// </summary>
    public sealed class NotifierDistanceCheckTests
    {
        [Fact]
        public void Voice_notifiers_more_than_6_m_apart_in_a_quiet_room_are_an_error_and_in_a_noisy_room_are_not()
        {
            var rooms = new FireZoneRooms();
            // Exactly 6000 mm apart, at the quiet-room limit, so this room counts as a success.
            Room(rooms, "1", FireAlarmNotificationMethod.VoiceAlarm, 50, Notifier("О1", 0), Notifier("О2", 6000));
            var far = new[] { Notifier("О3", 0), Notifier("О4", 6100) };
            // Kept in a variable so the error's objects can be compared with this exact pair, in
            // this order.
            Room(rooms, "2", FireAlarmNotificationMethod.VoiceAlarm, 50, far);
            // The same 6100 mm gap as room 2, but 70 dBA of noise allows 16 m, so this is the
            // second success.
            Room(rooms, "3", FireAlarmNotificationMethod.VoiceAlarm, 70, Notifier("О5", 0), Notifier("О6", 6100));
            // A sound-notified room is skipped, adding neither a success nor an error despite the
            // 9 m gap.
            Room(rooms, "4", FireAlarmNotificationMethod.SoundAlarm, 50, Notifier("О7", 0), Notifier("О8", 9000));

            var check = new OpsNotifierChecks(rooms.Net.Object, ImmutableArray<IOpsNotificationTargetBuilder>.Empty)
                .GetChildren<CaeBaseCheck>().Single(child => child is OpsVoiceNotifierDistanceCheck);
            check.DoCheck();

            Assert.Equal(1, check.CountErrorObject);
            Assert.Equal(2, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Equal(far, error.ErrorObject.Cast<IOpsNotifier>());
            Assert.Contains("О3", error.ErrorMsg);
            Assert.Contains("О4", error.ErrorMsg);
        }

        private static void Room(FireZoneRooms rooms, string name, FireAlarmNotificationMethod method, double noise,
            params IOpsNotifier[] notifiers)
        {
            var room = rooms.Room(name, OpsFpInstallAlgorithms.AlgorithmNo);
            var extension = room.GetExtension<OpsRoomExtension>();
            extension.FireAlarmNotificationMethod = method;
            extension.NoiseLevel = noise;
            // The arguments must match the check's query exactly, or this room gets no notifiers
            // from this setup.
            rooms.AreaData.Setup(a => a.GetObjectsInsideArea(room, typeof(IOpsNotifier), true))
                .Returns(notifiers.Cast<IAreaObject>().ToList());
        }

        private static IOpsNotifier Notifier(string label, double x)
        {
            var notifier = new Mock<IOpsNotifier>();
            // A drawing node too, as OpsNet makes devices, because check errors keep nodes only.
            notifier.As<IAcadNode>();
            notifier.SetupGet(n => n.Db).Returns(new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.SoundNotifier });
            notifier.SetupGet(n => n.AreaPosition).Returns(new Point3d(x, 1000, 0));
            notifier.SetupGet(n => n.MountingHeightMm).Returns(2500);
            // The label is set through IOpsDevice, and the error message is expected to name it.
            notifier.As<IOpsDevice>().SetupGet(n => n.Label).Returns(label);
            return notifier.Object;
        }
    }
}
