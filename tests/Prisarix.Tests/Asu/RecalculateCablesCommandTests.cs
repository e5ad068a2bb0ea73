using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.ASU.AddIn.Cables;
using Prisarix.ASU.AddIn.Cables.Commands;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Platform.Localization;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU [CadCommand] that recalculates the cables (RecalculateCables), registered as the CAD add-in
    /// registers its commands (CadCommandHandler) and run from its registration: it loads a new drawing net,
    /// lays the project's cables over it and tells the count on the CAD console; a checker that refuses the command
    /// keeps it from running. The CAD net, console and the project's cables are mocks.
    /// </summary>
    public sealed class RecalculateCablesCommandTests
    {
        [Fact]
        public void The_registered_command_lays_the_cables_over_a_loaded_net_and_reports_on_the_console_unless_a_checker_refuses()
        {
            var net = new Mock<IAcadNet>();
            var nets = new Mock<IAcadNetFactory>();
            nets.Setup(n => n.NewNet()).Returns(net.Object);
            var cables = new Mock<IAsuProjectCables>();
            cables.Setup(c => c.Lay(net.Object)).Returns(new CableRoutes(DateTime.Now,
                ConstantDictionary<CableSpanKey, SpanRoute>.Empty, ConstantDictionary<CableSpanKey, SpanLength>.Empty,
                ImmutableArray<NetFault>.Empty));
            var console = new Mock<IAcadArxService>();
            var checker = new Mock<ICadCommandSupportChecker>();
            checker.Setup(c => c.Support(RecalculateCables.CommandName)).Returns(true);
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);

            new CadCommandHandler(new ICadCommand[] { new RecalculateCables(nets.Object, cables.Object, console.Object) },
                new[] { checker.Object }, register.Object);
            var command = (CadCommandRegistration)registered.Single(r => r.Name == "ASU_RECALCULATE_CABLES");
            command.Action();

            net.Verify(n => n.Load(It.IsAny<Predicate<int>>()), Times.Once);
            cables.Verify(c => c.Lay(net.Object), Times.Once);
            console.Verify(c => c.acadConsoleWrite("\n" + LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.КабелейВПроектеНет)), Times.Once);

            checker.Setup(c => c.Support(RecalculateCables.CommandName)).Returns(false);
            command.Action();
            checker.Verify(c => c.Notify(), Times.Once);
            cables.Verify(c => c.Lay(It.IsAny<IAcadNet>()), Times.Once);
        }
    }
}
