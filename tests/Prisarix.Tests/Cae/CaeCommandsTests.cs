using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.CAE.ChecksLib;
using Prisarix.Cad.Impl.CadCommand;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The CAE's [CadCommand] "CW_CHECK" (run the project checks) as the CAD command handler registers it with the CAD
    /// host: it is marked to run only on an open plan, so the open-plan checker stops it while no drawing is current,
    /// and lets it run the checks once one is; a command without the mark runs either way.
    /// </summary>
    public class CaeCommandsTests
    {
        [Fact]
        public void TheCheckCommandRunsTheChecksOnlyWithAPlanOpenWhileAnUnmarkedCommandAlwaysRuns()
        {
            var runner = new Mock<IProjectChecksRunner>();
            var other = new Mock<ICadCommand>();
            other.SetupGet(c => c.Name).Returns("CW_OTHER");
            other.SetupGet(c => c.Group).Returns("CWP_EL_TOOLBAR_CMDS");
            var commands = new List<ICadCommand> { new RunChecker(runner.Object), other.Object };
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var documents = new Mock<IAcadDBSetter>();
            var checker = new InvokeOnlyOnOpenPlanChecker(documents.Object, register.Object, commands);

            new CadCommandHandler(commands, new[] { checker }, register.Object);
            var check = (CadCommandRegistration)registered.Single(c => c.Name == "CW_CHECK");
            var unmarked = (CadCommandRegistration)registered.Single(c => c.Name == "CW_OTHER");

            Assert.Equal("CWP_EL_TOOLBAR_CMDS", check.Group);
            Assert.Equal(CadCommandTypeEnum.CadNet, check.Type);
            check.Action();
            unmarked.Action();
            runner.Verify(r => r.RunChecker(), Times.Never);
            other.Verify(c => c.Invoke(), Times.Once);

            documents.Setup(d => d.IsCurrentDoc()).Returns(true);
            check.Action();
            runner.Verify(r => r.RunChecker(), Times.Once);
        }
    }
}
