using System;
using System.IO;
using Moq;
using Prisarix.CAE;
using Prisarix.Heating.Reports;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating device list report's file (HtProjectDeviceListReport, read by its document's serializer): a file that
    /// does not hold a device list is not read as an empty list, its failure reaches the document, which marks itself
    /// corrupted. The report takes its settings services from the platform's container, so the test runs in the
    /// collection of the tests that set it.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class DeviceListReportFileTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "prisarix-devices-" + Guid.NewGuid().ToString("N") + ".xml");

        [Fact]
        public void A_file_that_is_no_device_list_fails_to_load()
        {
            File.WriteAllText(_file, "<Devices><Device>");
            HtProjectDeviceListReport report;
            using (new PlatformJoin(Type.EmptyTypes, (typeof(IDocSettingsManager), Mock.Of<IDocSettingsManager>()),
                       (typeof(ICaeApplication), Mock.Of<ICaeApplication>())))
                report = new HtProjectDeviceListReport();

            Assert.Throws<InvalidOperationException>(() => report.Load(_file));
        }

        public void Dispose() => File.Delete(_file);
    }
}
