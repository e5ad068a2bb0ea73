/*
 * Builds notifiers in a mocked net with given catalogue rows, plan power, rooms and frequency
 * levels, then runs two of the notifier group's checks with no notification targets. The first
 * test judges catalogue data alone. The second judges levels read from
 * IOpsNotifierFrequencyLevels, which Levels fakes as one value for every band except those listed.
 * Notifier adds each notifier to the net and returns it, so the tests can compare the checks'
 * error objects with it.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Notification;
using Xunit;
using Zone = Prisarix.OPS.Module.FireProtectionZone.FireProtectionZone;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The notifier checks of the OPS check group on the notifiers' catalogue data and sound levels: a voice notifier has
    /// its sensitivity and rated power and a plan power between its minimum and rated power, a sound one its maximum
    /// level, each a cone angle (all faults of a notifier in one error); each notifier gives at least 75 dBA at 3 m and
    /// at most 120 dBA, and inside a room at least the room's required level (noise plus excess), checked in every
    /// octave band for voice in a noisy room of a warning zone and else at 1000 Hz only.
    /// </summary>
    public sealed class NotifierParameterChecksTests
    {
        [Fact]
        public void Catalogue_data_missing_or_a_plan_power_outside_the_rated_range_is_one_error_a_notifier()
        {
            var net = new OpsNet();
            // О1 is complete, and its plan power of 10 equals the rated power, so the top of the
            // range passes.
            Notifier(net, "О1", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Voice, SoundLevel = 90, Power = 10, MinPower = 2, ConeAngle = 90 }, power: 10);
            // A plan power of 1 is below the minimum power of 2.
            var outside = Notifier(net, "О2", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Voice, SoundLevel = 90, Power = 10, MinPower = 2, ConeAngle = 90 }, power: 1);
            // Both the maximum level and the cone angle are zero: two faults, one error.
            var silent = Notifier(net, "О3", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Sound, MaxSoundLevel = 0, ConeAngle = 0 });
            Notifier(net, "О4", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.SoundAndLight, MaxSoundLevel = 110 });
            Notifier(net, "О5", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Light, ConeAngle = 0 });

            var check = OpsNet.Run(new OpsNotifierChecks(net.Net.Object, ImmutableArray<IOpsNotificationTargetBuilder>.Empty), "OpsNotifiersCheck");

            // Five notifiers give two passes and two errors, one for О2 and one for О3.
            Assert.Equal(2, check.CountSuccObject);
            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(new[] { outside, silent }, check.ErrorList.Select(error => error.ErrorObject.Single()));
            // One error reads the title, a colon, then each fault's localized text joined by a
            // single space, the maximum level's first and the cone angle's second.
            Assert.Equal("О3:" + OpsCoreLocalizationDictionary.ГромкостьОповещателя_SPL_max__МеньшеЛибоРавнаНулю_.GetLocalizedString() + " "
                + OpsCoreLocalizationDictionary.УголНаправленностиМеньшеЛибоРавенНулю_.GetLocalizedString(), check.ErrorList[1].ErrorMsg);
        }

        [Fact]
        public void Levels_below_75_dBA_at_3_m_above_120_or_below_the_rooms_required_level_are_errors_in_each_band_checked()
        {
            var net = new OpsNet();
            var rooms = new FireZoneRooms();
            var quiet = rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmNo);
            quiet.GetExtension<OpsRoomExtension>().NoiseLevel = 50;
            var noisy = rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmNo);
            // The noisy room has a warning and evacuation zone, voice notification and noise of
            // 70, so a voice notifier in it is checked band by band.
            var extension = noisy.GetExtension<OpsRoomExtension>();
            extension.FireZones.Add(new Zone { ZoneType = FireProtectionZoneTypesProvider.WarningAndEvacuationSystem, ZoneName = "СОУЭ-1" });
            extension.FireAlarmNotificationMethod = FireAlarmNotificationMethod.VoiceAlarm;
            extension.NoiseLevel = 70;
            var sound = new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Sound };

            // О1 sits exactly on 75 at 3 m and 120 maximum and passes, so both limits are
            // inclusive. Having no room, its listener level of 0 is not judged.
            Notifier(net, "О1", sound, levels: Levels(75, 120, 0));
            // 74.9 at 3 m and 120.1 maximum are two errors on one notifier, which counts once
            // among the error objects.
            var loud = Notifier(net, "О2", sound, levels: Levels(74.9, 120.1, 0));
            // 64.9 at the listener falls below the level the quiet room requires from its noise of
            // 50.
            var weak = Notifier(net, "О3", sound, room: quiet, levels: Levels(80, 100, 64.9));
            // Only 2000 Hz falls short, at 84.9; the 90 of every other band passes.
            var voice = Notifier(net, "О4", new DbOpsNotifier { NotifierType = OpsNotifierTypeEnum.Voice }, room: noisy,
                levels: Levels(80, 100, 90, (SoundFrequency.Hz2000, 84.9)));

            var check = OpsNet.Run(new OpsNotifierChecks(net.Net.Object, ImmutableArray<IOpsNotificationTargetBuilder>.Empty), "OpsNotifierSplCheck");

            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(3, check.CountErrorObject);
            // Errors follow the notifiers' order, О2's two first; the last names its failing band.
            Assert.Equal(new[] { loud, loud, weak, voice }, check.ErrorList.Select(error => error.ErrorObject.Single()));
            Assert.Contains("2000", check.ErrorList[3].ErrorMsg);
        }

        private static IOpsNotifierFrequencyLevels Levels(double at3M, double max, double atListener, params (SoundFrequency, double)[] atListenerIn)
        {
            var levels = new Mock<IOpsNotifierFrequencyLevels>();
            levels.Setup(l => l.GetSoundAt3Meters(It.IsAny<SoundFrequency>())).Returns(at3M);
            levels.Setup(l => l.GetSoundMax(It.IsAny<SoundFrequency>())).Returns(max);
            // A band listed in atListenerIn returns its own level; any other band falls back to
            // atListener through DefaultIfEmpty.
            levels.Setup(l => l.GetSoundL(It.IsAny<SoundFrequency>()))
                .Returns((SoundFrequency f) => atListenerIn.Where(band => band.Item1 == f).Select(band => band.Item2).DefaultIfEmpty(atListener).First());
            return levels.Object;
        }

        private static IOpsNotifier Notifier(OpsNet net, string name, DbOpsNotifier db, double power = 0, RoomContour room = null,
            IOpsNotifierFrequencyLevels levels = null)
        {
            var notifier = OpsNet.Of<IOpsNotifier>();
            notifier.SetupGet(n => n.Db).Returns(db);
            notifier.SetupGet(n => n.Power).Returns(power);
            notifier.SetupGet(n => n.TitleName).Returns(name);
            notifier.SetupGet(n => n.FrequencyLevels).Returns(levels);
            // Without a room the contour list is empty rather than null.
            notifier.SetupGet(n => n.AreaContours).Returns(room == null ? new List<IAreaContour>() : new List<IAreaContour> { room });
            return net.Add(notifier);
        }
    }
}
