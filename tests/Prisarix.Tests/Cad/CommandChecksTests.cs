using System.Runtime.Serialization;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.CAE.Module;
using Prisarix.Piping.Common.CadCommand;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The add-in's checks that its command handler asks before a command runs (InvokeOutsideProjectChecker and
    /// InvokeOnlyOnProjectPlanChecker, made at the CAD start over every [CadCommand]). They go by the command's name,
    /// and one name may stand for commands of two products (CW_ADD_FLOOR_CONTOUR of Prisarix.ObjectLib.Core's and of Prisarix.Piping.Common's groups): the
    /// checks are made all the same. The commands are the products' own classes (not constructed: the checks read
    /// only their names and marks); the host's project services are mocks, with no project open.
    /// </summary>
    public sealed class CommandChecksTests
    {
        [Fact]
        public void The_checks_take_a_name_of_two_products_and_keep_commands_to_a_project_and_its_plans()
        {
            var commands = new[]
            {
                Command<Prisarix.ObjectLib.Core.CadCommand.AddFloorContour>(),
                Command<Prisarix.Piping.Common.CadCommand.AddFloorContour>(),
                Command<PrintDoNames>(),
                Command<InstallFittings>(),
            };
            var settings = new Mock<ICaeServiceSettingsManager>();
            var project = new Mock<IEngProjectService>();
            var console = new Mock<IAcadHighlightManager>();
            var register = new Mock<ICadCommandRegister>();

            var outsideProject = new InvokeOutsideProjectChecker(settings.Object, register.Object, console.Object, commands);
            var onProjectPlan = new InvokeOnlyOnProjectPlanChecker(project.Object, register.Object, console.Object, commands);

            // no project open: only a command marked to run outside a project may run
            Assert.False(outsideProject.Support("CW_ADD_FLOOR_CONTOUR"));
            Assert.True(outsideProject.Support("CW_PRINT_DONAMES"));
            settings.Setup(s => s.IsProjectOpened).Returns(true);
            Assert.True(outsideProject.Support("CW_ADD_FLOOR_CONTOUR"));

            // a command marked for the project's plans runs only on a page of the project; the others anywhere
            Assert.True(onProjectPlan.Support("CW_ADD_FLOOR_CONTOUR"));
            Assert.False(onProjectPlan.Support("CW_AUTO_INSTALL_FITTINGS"));
            project.Setup(p => p.isCurrentPageInProject()).Returns(true);
            Assert.True(onProjectPlan.Support("CW_AUTO_INSTALL_FITTINGS"));
        }

        private static ICadCommand Command<T>() where T : ICadCommand => (ICadCommand)FormatterServices.GetUninitializedObject(typeof(T));
    }
}
