using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.Electrica;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica CAD commands as the platform joins them: every [CadCommand] class of the Electrica add-in and core
    /// and of the ESN object library is made with its services and handed to the CAD command handler
    /// (CadCommandHandler), which registers each under its group and name; the host's call of a registration runs the
    /// command, here the toolbar's RTM report, which draws the RTM view's records and draws nothing while there are none.
    /// </summary>
    public sealed class ElectricaCadCommandsTests
    {
        private static readonly string[] Namespaces = { "Prisarix.Electrica.", "Prisarix.ObjectLib.ESN." };

        [Fact]
        public void Every_command_registers_under_its_own_name_and_the_hosts_call_of_the_rtm_report_draws_the_views_records()
        {
            var rtmView = new Mock<IElRtmViewService>();
            var reportBuilder = new Mock<IRtmReportDocBuilder>();
            var types = typeof(ElPowerReportViewService).Assembly.GetTypes()
                .Where(t => t.IsDefined(typeof(CadCommandAttribute), false) && Namespaces.Any(n => t.FullName.StartsWith(n)))
                .ToList();
            var commands = types.Select(t => Make(t, rtmView.Object, reportBuilder.Object)).ToList();
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);

            _ = new CadCommandHandler(commands, Array.Empty<ICadCommandSupportChecker>(), register.Object);

            Assert.Equal(36, registered.Count);
            Assert.Equal(registered.Count, registered.Select(r => r.Name).Distinct().Count());
            Assert.All(registered, r => Assert.False(string.IsNullOrEmpty(r.Group)));
            var rtmReport = registered.Single(r => r.Name == "CW_GEN_RTM_REPORT");
            Assert.Equal("CWP_EL_TOOLBAR_CMDS", rtmReport.Group);

            rtmReport.Action();
            reportBuilder.Verify(b => b.BuildDwgDocument(It.IsAny<List<RtmViewRecord>>()), Times.Never);
            var records = new List<RtmViewRecord> { new RtmViewRecord() };
            rtmView.SetupGet(v => v.RtmDataList).Returns(records);
            rtmReport.Action();
            reportBuilder.Verify(b => b.BuildDwgDocument(records), Times.Once);
        }

        // A command's services: the RTM view and report builder the test watches, a mock of any other interface.
        private static ICadCommand Make(Type type, IElRtmViewService rtmView, IRtmReportDocBuilder reportBuilder)
        {
            var constructor = type.GetConstructors().Single();
            var arguments = constructor.GetParameters().Select(p =>
                p.ParameterType == typeof(IElRtmViewService) ? rtmView
                : p.ParameterType == typeof(IRtmReportDocBuilder) ? reportBuilder
                : ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray();
            return (ICadCommand)constructor.Invoke(arguments);
        }
    }
}
