using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.GostTable;
using Prisarix.Tests.Host;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The sound level of the fire alarm's notifiers at a listener: the frequency correction comes from the table
    /// service's frequency correction table (its default row when the user data folder holds none), the level falls
    /// with the distance, and the levels of several notifiers add up.
    /// </summary>
    public sealed class SoundLevelTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-gost-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void A_notifiers_level_at_a_listener_takes_the_correction_of_its_frequency_and_two_equal_levels_add_three_decibels()
        {
            var service = new OpsTableService(new HostServices.UserData(_folder), new HostServices.Messages(new List<string>()), new HostServices.NoTableEditor());
            service.Initialize();
            service.Activate();
            var corrections = new OpsFrequencyCorrectionProvider(() => service);

            Assert.Equal(0, corrections.GetCorrection(SoundFrequency.Hz1000));
            Assert.Equal(81.2, 100.0.GetListenerLevelAtDistance(10, corrections.GetCorrection(SoundFrequency.Hz2000)));
            Assert.Throws<ArgumentOutOfRangeException>(() => corrections.GetCorrection((SoundFrequency)250));
            Assert.Equal(93.01, ImmutableArray.Create(90.0, 90.0).SumLevels());
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
