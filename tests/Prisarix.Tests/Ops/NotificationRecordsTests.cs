using System.Linq;
using Moq;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Notification;
using Xunit;
using Zone = Prisarix.OPS.Module.FireProtectionZone.FireProtectionZone;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The rows of the OPS voice and sound notification reports, as the notification record service makes them over
    /// the net's rooms (their targets: the record classes' colours need System.Windows.Media.Colors, which the WPF
    /// run-time stand-in lacks): a room of the report's method inside a warning zone is one row, sorted by its number taken as a
    /// number, and its required level is the noise plus the excess (10 dBA for a voice message in a quiet room, else 15).
    /// </summary>
    public sealed class NotificationRecordsTests
    {
        [Fact]
        public void Rooms_in_a_warning_zone_are_rows_of_their_methods_report_with_noise_plus_excess_required()
        {
            var rooms = new FireZoneRooms();
            Acoustics(rooms, "10", FireAlarmNotificationMethod.VoiceAlarm, 50, "СОУЭ-1");
            Acoustics(rooms, "2", FireAlarmNotificationMethod.VoiceAlarm, 70, "СОУЭ-2");
            Acoustics(rooms, "3", FireAlarmNotificationMethod.SoundAlarm, 50, "СОУЭ-1");
            Acoustics(rooms, "4", FireAlarmNotificationMethod.VoiceAlarm, 50, null);

            var targets = new Mock<IOpsNotificationRecordFactory<OpsNotificationTarget>>();
            targets.Setup(f => f.Create(It.IsAny<OpsNotificationTarget>())).Returns((OpsNotificationTarget target) => target);
            var service = new OpsNotificationRecordService(new[] { new OpsRoomNotificationTargetBuilder(new OpsWarningZoneProvider()) },
                new OpsSoundNotificationRecordFactory(), new OpsVoiceNotificationRecordFactory());

            Assert.Equal(new[] { "2|СОУЭ-2|85", "10|СОУЭ-1|60" },
                service.GetRecords(rooms.Net.Object, FireAlarmNotificationMethod.VoiceAlarm, targets.Object).Select(row =>
                    $"{row.ObjectName}|{row.WarningZoneName}|{row.AcousticCharacteristics.RequiredNotifierSoundLevel}"));
            Assert.Equal("3", Assert.Single(service.GetRecords(rooms.Net.Object, FireAlarmNotificationMethod.SoundAlarm, targets.Object))
                .ObjectName);
        }

        private static void Acoustics(FireZoneRooms rooms, string name, FireAlarmNotificationMethod method, double noise, string zone)
        {
            var extension = rooms.Room(name, OpsFpInstallAlgorithms.AlgorithmNo).GetExtension<OpsRoomExtension>();
            if (zone != null)
            {
                extension.FireZones.Add(new Zone { ZoneType = FireProtectionZoneTypesProvider.WarningAndEvacuationSystem, ZoneName = zone });
            }

            extension.FireAlarmNotificationMethod = method;
            extension.NoiseLevel = noise;
        }
    }
}
