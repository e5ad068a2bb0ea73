using System;
using System.Linq;
using Moq;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor's arrangement of a cabinet (ArrangementPane) as its toolbar and plate drive it: a rail
    /// picked from the catalog is laid on the shown side and stays selected after the editor rebuilds, a nudge moves
    /// it by the step, and a remove the user confirms takes it off; nothing is added while no cabinet is shown or the
    /// pick is cancelled. The editor that rebuilds and re-shows the cabinet is a stand-in over the pane.
    /// </summary>
    public sealed class ArrangementPaneTests
    {
        [Fact]
        public void A_picked_rail_is_laid_on_the_shown_side_selected_nudged_and_removed_on_confirmation()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var cabinet = model.Cabinets.Add(model.Systems.AddElement(SystemElementKind.System, null));
            IDbObject picked = null;
            var dialogs = new Mock<IArrangementDialogs>();
            dialogs.Setup(d => d.PickStrip(It.IsAny<StripAccessory>(), It.IsAny<IDbObject>())).Returns(() => picked);
            dialogs.Setup(d => d.Confirm(It.IsAny<string>())).Returns(true);
            var host = new Mock<IArrangementHost>();
            host.Setup(h => h.Attempt(It.IsAny<Func<bool>>())).Returns<Func<bool>>(write => write());
            ArrangementPane pane = null;
            host.Setup(h => h.Rebuild()).Callback(() => pane.Show(cabinet, null, true));
            host.Setup(h => h.Pick(It.IsAny<ArrangedKey?>())).Callback<ArrangedKey?>(device => pane.Show(cabinet, device, true));
            pane = new ArrangementPane(model.Arrangements, dialogs.Object, host.Object, () => null);

            Assert.False(pane.AddRailCommand.CanExecute(null));
            pane.Show(cabinet, null, true);
            Assert.Empty(pane.Parts);
            pane.AddRailCommand.Execute(null);
            Assert.Empty(pane.Parts);

            picked = new DbScsShellUtility { DbId = 3, DbShellUtilityType = ScsShellUtilityTypeEnum.Rail };
            pane.AddRailCommand.Execute(null);
            var rail = Assert.Single(pane.Parts);
            Assert.Same(rail, pane.SelectedPart);
            Assert.Null(rail.Device);
            Assert.Single(model.Arrangements.Of(cabinet).Main.Rails);

            var before = rail.Bounds;
            Assert.True(pane.NudgeCommand.CanExecute(new PlateShift(5, 0)));
            pane.NudgeCommand.Execute(new PlateShift(5, 0));
            Assert.Equal(before.Left + 5, Assert.Single(pane.Parts).Bounds.Left, 6);
            Assert.NotNull(pane.SelectedPart);

            Assert.True(pane.RemoveCommand.CanExecute(null));
            pane.RemoveCommand.Execute(null);
            Assert.Empty(pane.Parts);
            Assert.Null(pane.SelectedPart);
            Assert.Empty(model.Arrangements.Of(cabinet).Main.Rails);
        }
    }
}
