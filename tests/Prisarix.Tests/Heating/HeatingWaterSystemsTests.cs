using System;
using System.IO;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Heating.AddIn;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Settings;
using Prisarix.Studio.Solution;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The water systems of a heating project (the heating add-in's system settings service over the piping common one):
    /// a project without its systems file starts with a feed and a return system, systems added are kept in the project
    /// folder's file and read back, an unknown system id stands for the default one, a removed system's id is given out
    /// again, and a project older than the file's version starts over from the two defaults.
    /// </summary>
    public sealed class HeatingWaterSystemsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ht-systems-" + Guid.NewGuid().ToString("N"));

        public HeatingWaterSystemsTests()
        {
            Prisarix.OS.SetOsType("Linux");
            Directory.CreateDirectory(_folder);
        }

        [Fact]
        public void A_project_starts_with_feed_and_return_and_keeps_its_added_systems_in_its_folder()
        {
            var systems = Systems(version: 6);
            systems.Load(_folder);

            Assert.Equal(new[] { (1, TbNetType.HeatFead) }, systems.GetFeadSystems().Select(s => (s.Id, s.WaterSystemType)));
            Assert.Equal(new[] { (2, TbNetType.HeatReturn) }, systems.GetReturnSystems().Select(s => (s.Id, s.WaterSystemType)));
            Assert.Equal((2, 1), (systems.GetSuitableSecondTubeId(1), systems.GetSuitableSecondTubeId(2)));
            var added = systems.CreateItem();
            added.Name = "Floor heating";
            added.FeadSystem = true;
            added.WaterSystemType = TbNetType.HeatFead;
            systems.Save();

            var reopened = Systems(version: 6);
            reopened.Load(_folder);
            Assert.Equal(new[] { 1, 3 }, reopened.GetFeadSystems().Select(s => s.Id).OrderBy(id => id));
            Assert.Equal("Floor heating", reopened.GetSystem(3).Name);
            // an unknown id stands for the default (feed) system
            Assert.Same(reopened.GetSystem(1), reopened.GetSystem(99));
            // the lowest free id is given out again
            reopened.RemoveItem(1);
            Assert.Equal(1, reopened.CreateItem().Id);

            var old = Systems(version: 5);
            old.Load(_folder);
            Assert.Equal(new[] { 1, 2 }, old.AllSettings.Select(s => s.Id).OrderBy(id => id));
        }

        [Fact]
        public void A_systems_file_that_cannot_be_read_is_not_overwritten_with_the_defaults()
        {
            var file = Path.Combine(_folder, "systemSettings_v1.xml");
            File.WriteAllText(file, "not a table");
            var systems = Systems(version: 6);
            systems.Load(_folder);

            systems.Save();

            Assert.Equal("not a table", File.ReadAllText(file));
        }

        public void Dispose() => Directory.Delete(_folder, true);

        private static HtSystemSettingsService Systems(int version)
        {
            var application = Mock.Of<ICaeApplication>(a => a.CurProject == Mock.Of<IProject>(p => p.LastBranchVersion == version));
            return new HtSystemSettingsService(new HtSystemSettingsCreator(), Mock.Of<IAcadLayerService>(),
                                               Mock.Of<ISettingsService>(), application);
        }
    }
}
