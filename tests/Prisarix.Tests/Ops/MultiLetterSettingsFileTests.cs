using System;
using System.IO;
using System.Linq;
using Prisarix.OPS;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm's letter codes are kept beside the project as a one-row table file and read back when it opens.
    /// </summary>
    public sealed class MultiLetterSettingsFileTests
    {
        [Fact]
        public void The_codes_of_the_linear_receiver_and_the_door_closer_come_back_as_saved()
        {
            var file = Path.Combine(Path.GetTempPath(), "prisarix-letters-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                var saved = new OpsMultiLetterSettings { OpsLinearSensorSender = "BGL1", OpsLinearSensorReceiver = "BGL2", ExDevElectricalLock = "YA", ExDevDoorCloser = "YD" };
                TableFile.Save(new[] { saved }, file);

                var loaded = TableFile.Open<OpsMultiLetterSettings>(file).Single();
                Assert.Equal(("BGL1", "BGL2", "YA", "YD"), (loaded.OpsLinearSensorSender, loaded.OpsLinearSensorReceiver, loaded.ExDevElectricalLock, loaded.ExDevDoorCloser));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
