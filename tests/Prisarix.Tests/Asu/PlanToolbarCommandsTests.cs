/*
 * Drives the plan editor's requests through the real plan commands, with the drawing, plan, sheet
 * and creator services mocked. Each test then checks what reached those services and which command
 * names were typed. The constructor collects each command's registration and puts a fake command
 * line in place of the CAD's. That fake records every string and runs the registration of that
 * name. The editor and the commands share this command line and one PlanRequests, which carries
 * each request from the command that shows the sheet to the command that acts on it.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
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
    /// The building-and-plan tab's work on the plans (AsuProjectPlans and the plan [CadCommand]s, registered as
    /// the add-in registers its commands): rooms added or created, a floor transition, devices placed by points or in
    /// a room, a sign chosen, and sheets attached to a level, each done on the sheet the request names after the
    /// command brings it up; a sheet that does not come up drops the request. The command line queues what is typed
    /// and runs the registered command of that name, as the CAD does after the running command.
    /// </summary>
    public sealed class PlanToolbarCommandsTests
    {
        private readonly PlanRequests _requests = new PlanRequests();
        private readonly Mock<IPlanDrawing> _drawing = new Mock<IPlanDrawing>();
        private readonly Mock<IPlanCommands> _plans = new Mock<IPlanCommands>();
        private readonly Mock<IProjectSheetDialogs> _sheets = new Mock<IProjectSheetDialogs>();
        private readonly Mock<IAcadNodeFromUgoCreator> _creator = new Mock<IAcadNodeFromUgoCreator>();
        private readonly IAcadNet _net = Mock.Of<IAcadNet>();
        private readonly List<string> _typed = new List<string>();
        private readonly AsuProjectPlans _editor;

        public PlanToolbarCommandsTests()
        {
            // Sheet 1 is reported as active, and only ShowPaper(2) is set up to return true. Moq
            // returns false for any other sheet, so a request for sheet 9 is the one whose sheet
            // does not come up.
            _drawing.Setup(d => d.ActivePaperId).Returns(1);
            _drawing.Setup(d => d.ShowPaper(2)).Returns(true);
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            // The handler's registrations land in this list, which the fake command line searches
            // by name.
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var checker = new Mock<ICadCommandSupportChecker>();
            checker.Setup(c => c.Support(It.IsAny<string>())).Returns(true);
            var queue = new Queue<string>();
            var commandLine = new Mock<IAcadCmdService>();
            // Each string is recorded without its newline and then queued. If a command is already
            // running, the queue holds more than one entry and the call returns at once. So a
            // command typed from inside another starts only after that one finishes.
            commandLine.Setup(c => c.SendStringToExecute(It.IsAny<string>())).Callback<string>(text =>
            {
                _typed.Add(text.TrimEnd('\n'));
                queue.Enqueue(text);
                if (queue.Count > 1) return;
                // Only the outermost call drains the queue, in order. Peeking before the run and
                // dequeuing after it keeps the running command's entry in place, and that is what
                // makes the nested calls above wait.
                while (queue.Count > 0)
                {
                    var name = queue.Peek();
                    ((CadCommandRegistration)registered.Single(r => r.Name + "\n" == name)).Action();
                    queue.Dequeue();
                }
            });
            var cl = commandLine.Object;
            // The handler is built only so that it registers these commands through the mock
            // register; the object itself is not kept.
            new CadCommandHandler(new ICadCommand[]
            {
                new AddRoomOnPlan(_requests, _drawing.Object, cl), new AddRoom(_plans.Object), new CreateRoom(_plans.Object),
                new AddFloorTransitionOnPlan(_requests, _drawing.Object, cl),
                new AddFloorTransition(_creator.Object, Mock.Of<IAcadNetFactory>(f => f.NewNet() == _net)),
                new PlaceOnPlan(_requests, _drawing.Object, cl), new PlaceOnPlanPoint(_requests, _plans.Object),
                new ChooseSign(_requests, _plans.Object), new AttachPlansToLevel(_requests, _sheets.Object, cl),
                new BindPlanToLevel(_requests, _drawing.Object, cl), new BindPlanToLevelPoint(_requests, _plans.Object, cl),
            }, new[] { checker.Object }, register.Object);
            _editor = new AsuProjectPlans(Mock.Of<IPlanSessions>(), _requests, cl, Mock.Of<IEngProjectService>());
        }

        [Fact]
        public void Rooms_a_floor_transition_placements_and_a_sign_are_done_on_the_requested_sheet_and_a_sheet_that_fails_drops_the_request()
        {
            var keys = ImmutableArray.Create(new SpatialKey("AsuNodeInstance", 4, 0));

            // The first five requests name sheets 1 and 2, which come up, so they complete.
            // ChooseSign names no sheet. The last three name sheet 9 and stop after their first
            // command.
            _editor.AddRooms(1);
            _editor.CreateRooms(2);
            _editor.AddFloorTransition(1);
            _editor.Place(keys, 2);
            _editor.PlaceInRoom(keys, 1);
            _editor.ChooseSign(keys);
            _editor.AddRooms(9);
            _editor.Place(keys, 9);
            _editor.AddFloorTransition(9);

            _plans.Verify(p => p.AddRooms(), Times.Once);
            _plans.Verify(p => p.CreateRooms(), Times.Once);
            // The floor transition is created once, from the net the mocked factory hands out; the
            // request for sheet 9 never gets this far.
            _creator.Verify(c => c.CreateFromUgoBase(_net, typeof(Prisarix.ObjectLib.WireCommon.Traces.Trace.ScsVerticalStand), false), Times.Once);
            _plans.Verify(p => p.Place(keys, 2), Times.Once);
            _plans.Verify(p => p.PlaceInRoom(keys, 1), Times.Once);
            _plans.Verify(p => p.ChooseSign(keys), Times.Once);
            // Place reached the plans only once in all, because the Place for sheet 9 never got
            // past showing its sheet.
            _plans.Verify(p => p.Place(It.IsAny<ImmutableArray<SpatialKey>>(), It.IsAny<int>()), Times.Once);
            // The dropped request is cleared rather than left for a later command to pick up.
            Assert.Null(_requests.PendingPlace);
            // Each sheet request first types its ON_PLAN command, which types the acting command
            // once its sheet is up. ASU_CHOOSE_SIGN is typed directly. Each sheet 9 request ends
            // after its ON_PLAN command.
            Assert.Equal(new[]
            {
                "ASU_ADD_ROOM_ON_PLAN", "ASU_ADD_ROOM", "ASU_ADD_ROOM_ON_PLAN", "ASU_CREATE_ROOM",
                "ASU_ADD_FLOOR_TRANSITION_ON_PLAN", "ASU_ADD_FLOOR_TRANSITION", "ASU_PLACE_ON_PLAN", "ASU_PLACE_ON_PLAN_POINT",
                "ASU_PLACE_ON_PLAN", "ASU_PLACE_ON_PLAN_POINT", "ASU_CHOOSE_SIGN", "ASU_ADD_ROOM_ON_PLAN", "ASU_PLACE_ON_PLAN",
                "ASU_ADD_FLOOR_TRANSITION_ON_PLAN",
            }, _typed);
        }

        [Fact]
        public void Attached_sheets_are_bound_to_the_level_one_by_one_until_a_bind_fails_or_a_sheet_does_not_come_up()
        {
            // The attach dialog returns sheets 1, 2 and 5. The bind of sheet 2 to level 7 fails,
            // so sheet 5 is never tried.
            _sheets.Setup(s => s.AttachSheets()).Returns(ImmutableArray.Create(1, 2, 5));
            _plans.Setup(p => p.BindSheet(1, 7)).Returns(true);
            _plans.Setup(p => p.BindSheet(2, 7)).Returns(false);
            _plans.Setup(p => p.BindSheet(1, 8)).Returns(true);

            _editor.AttachPlans(7);

            // Two binds happen in all, (1, 7) and (2, 7), and the request is cleared after the
            // failure.
            _plans.Verify(p => p.BindSheet(It.IsAny<int>(), It.IsAny<int>()), Times.Exactly(2));
            _plans.Verify(p => p.BindSheet(2, 7), Times.Once);
            Assert.Null(_requests.PendingBind);

            // For level 8, sheet 1 is active and binds. Sheet 9 does not come up, so the chain
            // ends before any bind of it.
            _sheets.Setup(s => s.AttachSheets()).Returns(ImmutableArray.Create(1, 9));
            _editor.AttachPlans(8);
            _plans.Verify(p => p.BindSheet(1, 8), Times.Once);
            _plans.Verify(p => p.BindSheet(9, 8), Times.Never);
            Assert.Null(_requests.PendingBind);

            // Only the next call's typing is kept: an empty attach result types the attach command
            // and nothing after it.
            _typed.Clear();
            _sheets.Setup(s => s.AttachSheets()).Returns(ImmutableArray<int>.Empty);
            _editor.AttachPlans(8);
            Assert.Equal(new[] { "ASU_ATTACH_PLANS_TO_LEVEL" }, _typed);
        }
    }
}
