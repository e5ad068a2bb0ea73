using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS and wire-common CAD commands as the platform joins them: every [CadCommand] class of the SCS add-in, the
    /// SCS and core object libraries and WireCommon is made with its services and handed to the CAD command handler
    /// (CadCommandHandler), which registers each under its group and name; the host's call of a registration runs
    /// the command (here the toolbar's automatic connection of the work places to the cabinets).
    /// </summary>
    public sealed class ScsCadCommandsTests
    {
        private static readonly string[] Namespaces =
        {
            "Prisarix.SCS.", "Prisarix.ObjectLib.SCS.", "Prisarix.ObjectLib.Core.", "Prisarix.ObjectLib.WireCommon."
        };

        [Fact]
        public void Every_command_registers_under_its_own_name_and_the_hosts_call_runs_it()
        {
            var shellFiller = new Mock<IScsShellFillerService>();
            var types = typeof(ScsValueSettings).Assembly.GetTypes()
                .Where(t => t.IsDefined(typeof(CadCommandAttribute), false) && Namespaces.Any(n => t.FullName.StartsWith(n)))
                .ToList();
            var commands = types.Select(t => Make(t, shellFiller.Object)).ToList();
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);

            _ = new CadCommandHandler(commands, Array.Empty<ICadCommandSupportChecker>(), register.Object);

            Assert.Equal(40, registered.Count);
            Assert.Equal(registered.Count, registered.Select(r => r.Name).Distinct().Count());
            Assert.All(registered, r => Assert.False(string.IsNullOrEmpty(r.Group)));
            var autoConnect = registered.Single(r => r.Name == "SCS_AUTO_SORT_WP");
            Assert.Equal("CWP_SCS_TOOLBAR_CMDS", autoConnect.Group);
            shellFiller.Verify(f => f.AutoConnectShell(), Times.Never);
            autoConnect.Action();
            shellFiller.Verify(f => f.AutoConnectShell(), Times.Once);
        }

        // A command's services: the shell filler the test watches, a mock of any other interface.
        private static ICadCommand Make(Type type, IScsShellFillerService shellFiller)
        {
            var constructor = type.GetConstructors().Single();
            var arguments = constructor.GetParameters().Select(p => p.ParameterType == typeof(IScsShellFillerService)
                ? shellFiller
                : ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray();
            return (ICadCommand)constructor.Invoke(arguments);
        }
    }
}
