using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.SCS;
using Prisarix.SCS.Module;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The cable reserves of the SCS settings page (ScsValueSettingService), which every traced cable length takes before
    /// the length check, the cable journals and the specification read it: a work-place port's safe length is its traced
    /// length times the reserve percent plus the panel and outlet reserves (m) and its own extra length; a trunk (group)
    /// port's adds the panel-to-panel reserve instead. Negative settings count as none. The reserves are the ports' shared
    /// statics: the test runs alone and puts them back.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CableReserveTests
    {
        [Fact]
        public void A_ports_safe_length_takes_the_reserve_percent_and_the_reserves_of_its_kind_and_negatives_count_as_none()
        {
            var net = new Mock<IAcadNet>().Object;
            var settings = new ScsValueSettingService(Mock.Of<IAcadNetFactory>(f => f.NewNet() == net));
            var saved = (ScsPort.SafeCabelLengthCoef, ScsPort.AddCabelLength, ScsGroupPort.SafeCabelLengthCoef, ScsGroupPort.AddCabelLength);
            var outlet = new ScsPort(net) { CabelLength = 20000, AddLength = 2 };
            var trunk = new ScsGroupPort(net) { CabelLength = 20000 };
            try
            {
                // the page's defaults: 10 %, 4 m at the panel and 1 m at the outlet, 10 m between panels
                settings.LengthSafeCoef = 10;
                settings.AddLengthPan = 4;
                settings.AddLengthPort = 1;
                settings.AddLengthPtoP = 10;
                Assert.Equal(20000 * 1.1 + 5000 + 2000, outlet.SafeCabelLength, 6);
                Assert.Equal(20000 * 1.1 + 10000, trunk.SafeCabelLength, 6);
                Assert.Equal("29", outlet.RealCabelLengthInMeters);
                Assert.Equal("32", trunk.RealCabelLengthInMeters);

                settings.LengthSafeCoef = 25;
                settings.AddLengthPan = 3;
                settings.AddLengthPort = -1;
                settings.AddLengthPtoP = -5;
                Assert.Equal(0, settings.AddLengthPort);
                Assert.Equal(0, settings.AddLengthPtoP);
                Assert.Equal(20000 * 1.25 + 3000 + 2000, outlet.SafeCabelLength, 6);
                Assert.Equal(20000 * 1.25, trunk.SafeCabelLength, 6);

                settings.LengthSafeCoef = -10;
                Assert.Equal(20000, trunk.SafeCabelLength, 6);
            }
            finally
            {
                (ScsPort.SafeCabelLengthCoef, ScsPort.AddCabelLength, ScsGroupPort.SafeCabelLengthCoef, ScsGroupPort.AddCabelLength) = saved;
            }
        }
    }
}
