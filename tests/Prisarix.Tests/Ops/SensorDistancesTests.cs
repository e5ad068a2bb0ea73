using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Moq;
using Prisarix.CAE.Model.TableService;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Module.SensorInstaller;
using Prisarix.Platform.BugsAndFeedback;
using Prisarix.Studio.Utils;
using Prisarix.Tests.Host;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm's sensor installer asks the distances between point sensors of the table service, which loads the
    /// standard's tables from the GostTables folder of the user data path when the module platform activates it. A table
    /// whose file cannot be read is reported through the platform's error form (from the platform's container, so the
    /// tests run in the collection of the tests that set it), and the tables after it are still loaded.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class SensorDistancesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-gost-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_distances_of_a_sensor_come_from_the_table_of_its_kind_loaded_from_the_user_data_folder()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "GostTables"));
            SaveBands("point_smoke.xml", 6.4);
            SaveBands("point_thermal.xml", 5.3);
            var messages = new List<string>();
            var service = new OpsTableService(new HostServices.UserData(_folder), new HostServices.Messages(messages), new HostServices.NoTableEditor());
            service.Initialize();
            service.Activate();
            var distances = new OpsFirePointSensorDistances(service);

            var smoke = distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.Smoke, 3);
            Assert.Equal(6.4, smoke.CoverRadius);
            Assert.Equal(6.4 * Math.Sqrt(2), smoke.BetweenEntities, 9);
            Assert.Equal(6.4 * Math.Sqrt(2) / 2, smoke.BetweenEntityAndWall, 9);
            Assert.Equal(6.4, distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.MultiCriteria, 3).CoverRadius);
            Assert.Equal(5.3, distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.Fire, 3).CoverRadius);
            Assert.Throws<RecordNotFoundException>(() => distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.Smoke, 7));
            // the tables without a file are empty, and each one is reported
            Assert.Equal(4, messages.Count);
        }

        [Fact]
        public void A_sensor_kind_without_a_table_is_not_supported_and_has_no_distances()
        {
            var service = new OpsTableService(new HostServices.UserData(_folder), new HostServices.Messages(new List<string>()), new HostServices.NoTableEditor());
            service.Initialize();
            var distances = new OpsFirePointSensorDistances(service);

            Assert.False(distances.SupportSensorType(OpsFirePointSensorTypeEnum.FlameSensor));
            Assert.Throws<Exception>(() => distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.FlameSensor, 3));
        }

        [Fact]
        public void A_table_file_that_cannot_be_read_is_reported_and_the_tables_after_it_are_loaded()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "GostTables"));
            File.WriteAllText(Path.Combine(_folder, "GostTables", "point_smoke.xml"), "<Table><Row");
            SaveBands("point_thermal.xml", 5.3);
            var service = new OpsTableService(new HostServices.UserData(_folder), new HostServices.Messages(new List<string>()), new HostServices.NoTableEditor());
            service.Initialize();
            var errors = new Mock<IExceptionLoggerForm>();
            // the error form is taken from the container once and kept: the test's own form is put back after it
            var formField = typeof(ExceptionLogger).GetField("_exceptionLoggerForm", BindingFlags.Static | BindingFlags.NonPublic)!;
            var form = formField.GetValue(null);
            try
            {
                formField.SetValue(null, null);
                using (new PlatformJoin(Type.EmptyTypes, (typeof(IExceptionLoggerForm), errors.Object),
                           (typeof(IUserJiraInfoService), Mock.Of<IUserJiraInfoService>())))
                    service.Activate();
            }
            finally
            {
                formField.SetValue(null, form);
            }

            errors.Verify(f => f.Show(It.IsAny<ErrorInfo>()), Times.Once);
            var distances = new OpsFirePointSensorDistances(service);
            Assert.Equal(5.3, distances.GetPointSensorDistances(OpsFirePointSensorTypeEnum.Fire, 3).CoverRadius);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        // Two ceiling-height bands of one zone radius.
        private void SaveBands(string file, double radius) =>
            TableFile.Save(typeof(PointSensorRecord), new[]
            {
                new PointSensorRecord { HeightFrom = 0, HeightTo = 3.5, ZoneRadius = radius },
                new PointSensorRecord { HeightFrom = 3.5, HeightTo = 6, ZoneRadius = radius - 0.35 },
            }, Path.Combine(_folder, "GostTables", file));
    }
}
