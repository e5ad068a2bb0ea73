/*
 * Checks that the trace legend provider gives one row per trace, each described by its system's
 * network type, for two traces whose only threads point at systems 1 and 5. A single mocked water
 * system service maps each id to a network type. Both the provider and each trace's thread
 * properties are built over that service, so the id-to-type mapping is defined in one place.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.Report.UgoList;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.WaterSystems;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The legend of the pipe traces (TbUgoListTraceDataProvider in the list of symbols): a trace of a system that is
    /// not coloured by diameter gets one row per network type, described by that type.
    /// </summary>
    public sealed class TraceLegendTests
    {
        [Fact]
        public void A_supply_heating_trace_is_described_apart_from_a_technological_supply_trace()
        {
            var systems = new Mock<IWaterSystemService>();
            // HeatFead and HeatFeedTech are distinct network types, and the test expects a
            // different description for each, so a lookup that merged them would fail the
            // assertion.
            systems.Setup(s => s.GetSystem(1)).Returns(Mock.Of<IWsSystemBaseSettings>(s => s.WaterSystemType == TbNetType.HeatFead));
            systems.Setup(s => s.GetSystem(5)).Returns(Mock.Of<IWsSystemBaseSettings>(s => s.WaterSystemType == TbNetType.HeatFeedTech));
            IUgoListCustomDataProvider legend = new TbUgoListTraceDataProvider(systems.Object,
                Mock.Of<IAboveTraceTextCreatorFactory>(), Mock.Of<IWaterTubeConfigurationLayerService>());

            var rows = legend.GetRecordsData(new List<IAcadObject> { Trace(systems.Object, 1), Trace(systems.Object, 5) });

            // Sequence equality checks order, so the expected descriptions follow the order of the
            // traces: system 1, then system 5.
            Assert.Equal(new[] { "Подающий теплопровод", "Подающий теплопровод горячей воды для технологических процессов" },
                rows.Select(row => row.Description));
        }

        /// <summary>
        /// Builds a trace whose only thread carries the given system id. Its thread properties get
        /// the same thread array as Threads and the same service, so both views of the trace agree;
        /// the null argument is passed as it stands.
        /// </summary>
        private static ITbTrace Trace(IWaterSystemService systems, int systemId)
        {
            var threads = new[] { Mock.Of<ITbTraceThread>(thread => thread.SystemId == systemId) };
            return Mock.Of<ITbTrace>(trace => trace.Threads == threads
                && trace.ThreadsProperties == new TraceThreadsProperties(threads, null, systems));
        }
    }
}
