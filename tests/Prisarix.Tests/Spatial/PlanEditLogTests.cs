using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// The edits made on a plan's sheet carried into the spatial layout (the plan's edit log): a room drawn on the sheet,
    /// an object placed, moved and erased there are written to the storey through the plan's transform, and an undo on
    /// the sheet puts each back where the log knew it (an erased object raised again with its sign, a drawn room taken
    /// away); a pose the log never knew is refused, and an object changed elsewhere is forgotten.
    /// </summary>
    public sealed class PlanEditLogTests
    {
        private static readonly SpatialKey Lamp = new("Lamp", 1, 0);

        [Fact]
        public void Sheet_edits_reach_the_storey_and_an_undo_returns_them_to_the_poses_the_log_knows()
        {
            var placeable = Mock.Of<IPlaceable>(p => p.Key == Lamp);
            var adapter = Mock.Of<IPlaceables>(a => a.All == ImmutableArray.Create(placeable) && a.Of(Lamp) == placeable);
            var model = new SpatialModel(new MemorySpatialStore(), adapter, Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            // the sheet shows the storey at half size, its origin at (100, 0)
            var plan = model.Plans.Bind(12, ground, new PlanTransform(100, 0, 0, 0.5));
            var log = new PlanEditLog();

            var room = log.Created(model, plan, ImmutableArray.Create(new PlanPoint(100, 0), new PlanPoint(3100, 0), new PlanPoint(3100, 2000), new PlanPoint(100, 2000)));
            Assert.True(log.Placed(model, plan, new Placing(Lamp, "L1"), new PlanPoint(600, 250)));
            Assert.Equal((1000.0, 500.0, "L1"), (model.Places.Of(Lamp).X, model.Places.Of(Lamp).Y, model.Places.Of(Lamp).Sign));
            Assert.True(log.Moved(model, plan, ImmutableArray.Create(Sheet(1100, 250))));
            Assert.Equal(2000, model.Places.Of(Lamp).X);
            Assert.True(log.Erased(model, plan, ImmutableArray.Create(Lamp, Lamp)));
            Assert.Null(model.Places.Of(Lamp));
            Assert.Equal(new[] { SpatialRooms.KeyOf(room), Lamp }, log.Keys);
            Assert.Same(room, model.Rooms.On(ground).Single());

            Assert.True(log.Undone(model, plan, ImmutableArray.Create(Sheet(1100, 250))));
            Assert.Equal((2000.0, "L1"), (model.Places.Of(Lamp).X, model.Places.Of(Lamp).Sign));
            Assert.True(log.Undone(model, plan, ImmutableArray.Create(Sheet(600, 250))));
            Assert.Equal(1000, model.Places.Of(Lamp).X);
            Assert.False(log.Undone(model, plan, ImmutableArray.Create(Sheet(7000, 0))));
            Assert.True(log.Undone(model, plan, ImmutableArray.Create(new SheetState(SpatialRooms.KeyOf(room), null))));
            Assert.Empty(model.Rooms.On(ground));

            // moved by someone else: the log forgets the object and no longer undoes it
            model.Places.Move(Lamp, new PlanPose(4000, 0, 0));
            log.ForgetChangedElsewhere(model, plan);
            Assert.False(log.Undone(model, plan, ImmutableArray.Create(Sheet(1100, 250))));
            Assert.DoesNotContain(Lamp, log.Keys);
        }

        private static SheetState Sheet(double x, double y) => new(Lamp, new PlanPose(x, y, 0));
    }
}
