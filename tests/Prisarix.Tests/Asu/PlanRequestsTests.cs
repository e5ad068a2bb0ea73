using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.AddIn.Plans;
using Prisarix.ASU.AddIn.Plans.Commands;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Sessions;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// How the project editor's building-and-plan tab reaches the drawing (AsuProjectPlans): it leaves a request
    /// and types the command's name at the CAD command line; the [CadCommand] of that name, registered as the add-in
    /// registers its commands, takes the request once and does it (opens the plan's sheet, shows the object on its
    /// plan, binds a new sheet to the level); run again without a request it does nothing. The command line runs the
    /// registered command of the name it is sent.
    /// </summary>
    public sealed class PlanRequestsTests
    {
        [Fact]
        public void An_editor_request_is_done_once_by_the_registered_command_the_editor_names()
        {
            var requests = new PlanRequests();
            var drawing = new Mock<IPlanDrawing>();
            drawing.Setup(d => d.ActivePaperId).Returns(1);
            var planCommands = new Mock<IPlanCommands>();
            var sheets = new Mock<IProjectSheetDialogs>();
            sheets.Setup(s => s.CreateSheet()).Returns(12);
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var checker = new Mock<ICadCommandSupportChecker>();
            checker.Setup(c => c.Support(It.IsAny<string>())).Returns(true);
            new CadCommandHandler(new ICadCommand[]
            {
                new OpenPlan(requests, drawing.Object), new ShowOnPlan(requests, planCommands.Object),
                new CreatePlanOnLevel(requests, sheets.Object, planCommands.Object),
            }, new[] { checker.Object }, register.Object);
            var typed = new List<string>();
            var commandLine = new Mock<IAcadCmdService>();
            commandLine.Setup(c => c.SendStringToExecute(It.IsAny<string>())).Callback<string>(text =>
            {
                typed.Add(text);
                ((CadCommandRegistration)registered.Single(r => r.Name + "\n" == text)).Action();
            });
            var plans = new AsuProjectPlans(Mock.Of<IPlanSessions>(), requests, commandLine.Object, Mock.Of<IEngProjectService>());
            var key = new SpatialKey("AsuNodeInstance", 4, 0);

            plans.OpenPlan(7);
            plans.OpenPlan(1);
            plans.Show(key);
            plans.CreatePlan(5);
            Assert.Equal(new[] { "ASU_OPEN_PLAN\n", "ASU_OPEN_PLAN\n", "ASU_SHOW_ON_PLAN\n", "ASU_CREATE_PLAN_ON_LEVEL\n" }, typed);
            drawing.Verify(d => d.ShowPaper(7), Times.Once);
            drawing.Verify(d => d.ShowPaper(1), Times.Never);
            planCommands.Verify(p => p.Show(key), Times.Once);
            planCommands.Verify(p => p.BindAtOrigin(12, 5), Times.Once);

            foreach (var command in registered.Cast<CadCommandRegistration>())
            {
                command.Action();
            }
            drawing.Verify(d => d.ShowPaper(It.IsAny<int>()), Times.Once);
            planCommands.Verify(p => p.Show(It.IsAny<SpatialKey>()), Times.Once);
            sheets.Verify(s => s.CreateSheet(), Times.Once);
        }
    }
}
