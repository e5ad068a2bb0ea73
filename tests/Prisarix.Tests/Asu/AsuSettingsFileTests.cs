using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Moq;
using Prisarix.ASU.AddIn.Marking;
using Prisarix.ASU.AddIn.Settings;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.Studio.Core;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU project's settings file (AsuSettings.xml beside the project, written and read by the Studio's settings
    /// serializer): a number saved under one regional format is read back under another.
    /// </summary>
    public sealed class AsuSettingsFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-asu-settings-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void A_reserve_saved_under_a_persian_format_is_read_back_under_another()
        {
            Directory.CreateDirectory(_folder);
            string project = Path.Combine(_folder, "project.csp");
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fa-IR");
                var saved = Service();
                saved.Load(project);
                saved.Settings.AddressReserve = 12.5;
                ((IAsuSettingService)saved).Save();

                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                var read = Service();
                read.Load(project);
                Assert.Equal(12.5, read.Settings.AddressReserve);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static AsuSettingService Service() => new AsuSettingService(Mock.Of<IDirectories>(), Mock.Of<IAsuMarkingMasks>());

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }
    }
}
