using System;
using System.IO;
using System.Linq;
using Prisarix.OPS.SensorInstaller;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The settings of the sensor and access-control installers are kept as a one-row table file and read back.
    /// </summary>
    public sealed class SensorInstDataFileTests
    {
        [Fact]
        public void The_door_closer_height_comes_back_as_saved()
        {
            var file = Path.Combine(Path.GetTempPath(), "prisarix-inst-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                TableFile.Save(new[] { new OpsSensorInstData { LockHeightMm = 1100, CloserOfDoorHeightMm = 1900 } }, file);

                var loaded = TableFile.Open<OpsSensorInstData>(file).Single();
                Assert.Equal((1100.0, 1900.0), (loaded.LockHeightMm, loaded.CloserOfDoorHeightMm));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
