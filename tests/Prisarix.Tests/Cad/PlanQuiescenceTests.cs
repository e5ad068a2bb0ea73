using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Sessions;
using Xunit;
using Application = HostMgd.ApplicationServices.Application;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// The spatial plans' view of the CAD program's idle state, over the host's managed API stand-in: once the first
    /// drawing opens, returning to the command prompt is reported, and a drawing object changed while at the prompt
    /// is reported; a change made during a command is not.
    /// </summary>
    public class PlanQuiescenceTests
    {
        [Fact]
        public void ChangesAtThePromptAndReturnsToItAreReportedButNotChangesDuringACommand()
        {
            var appEvents = new Mock<IAcadAppEventService>();
            var report = new Mock<IPlanFailureReport>();
            var cad = new Mock<ICwCadDocService>();
            cad.Setup(document => document.IsQuiescentState()).Returns(true);
            var quiescence = new EvviVelQuiescence(appEvents.Object, report.Object, cad.Object);
            int entered = 0, changed = 0;
            quiescence.Entered += () => entered++;
            quiescence.ChangedAtPrompt += () => changed++;
            var drawing = Application.DocumentManager.MdiActiveDocument;
            var line = drawing.Database.Add();

            drawing.Database.Modify(line);
            Assert.Equal(0, changed);

            appEvents.Raise(events => events.FirstDocToBeOpened += null);
            drawing.Database.Modify(line);
            Assert.Equal(1, changed);

            drawing.Editor.LeaveQuiescentState();
            drawing.Database.Modify(line);
            Assert.Equal(1, changed);
            drawing.Editor.EnterQuiescentState();
            Assert.Equal(1, entered);
            drawing.Database.Modify(line);
            Assert.Equal(2, changed);
            report.Verify(failures => failures.Report(It.IsAny<System.Exception>()), Times.Never);
        }
    }
}
