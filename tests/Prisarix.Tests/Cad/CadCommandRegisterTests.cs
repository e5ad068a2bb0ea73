using System;
using System.Runtime.InteropServices;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// A CAD command as the add-in hands it to the CAD program (CadCommandRegister): registered under its
    /// group, name and kind with a function pointer, which the host calls when the command is typed. The host's
    /// command and project services are mocks.
    /// </summary>
    public sealed class CadCommandRegisterTests
    {
        [Fact]
        public void A_registered_command_runs_from_the_hosts_pointer_with_the_project_locked_and_never_nested()
        {
            Prisarix.OS.SetOsType("Linux");
            var host = new Mock<ICadCommandService>();
            IntPtr pointer = IntPtr.Zero;
            host.Setup(h => h.AddCommand("CONTEXT_MENU_COMMANDS", "JOB_TEST", CadCommandTypeEnum.NetToolware, It.IsAny<nint>()))
                .Callback<string, string, CadCommandTypeEnum, nint>((group, name, kind, ptr) => pointer = ptr);
            var project = new Mock<IEngProjectService>();
            project.Setup(p => p.IsProjectOpened()).Returns(true);
            var checker = new Mock<ICadCommandChecker>();
            var register = new CadCommandRegister(host.Object, project.Object, checker.Object);
            int runs = 0;

            register.Register(new CadCommandRegistration("CONTEXT_MENU_COMMANDS", "JOB_TEST", CadCommandTypeEnum.NetToolware, () => runs++));

            Assert.NotEqual(IntPtr.Zero, pointer);
            Assert.Single(register.Commands);
            var typed = Marshal.GetDelegateForFunctionPointer<CommandDelegate>(pointer);

            typed();
            Assert.Equal(1, runs);
            checker.Verify(c => c.StartCommand(), Times.Once);
            checker.Verify(c => c.EndCommand(), Times.Once);
            project.Verify(p => p.LockProjectDocs(), Times.Once);
            project.Verify(p => p.UnlockProjectDocs(), Times.Once);

            // while another command runs, the host's call does nothing
            checker.Setup(c => c.CheckIsCommandStarted(true)).Returns(true);
            typed();
            Assert.Equal(1, runs);
        }
    }
}
