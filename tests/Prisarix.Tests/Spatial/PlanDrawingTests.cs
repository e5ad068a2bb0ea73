using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// What a storey's plan draws on its sheet (the plan content of the spatial model and the reconciliation of the
    /// drawing with it): the plan's base first, then the storey's rooms and placed objects, each at its place on the
    /// sheet and with a fingerprint of how it looks; the drawing then adds what is missing, redraws only what changed
    /// and erases what no one wants, a second copy and an object of no key among them.
    /// </summary>
    public sealed class PlanDrawingTests
    {
        private static readonly SpatialKey Lamp = new("Lamp", 1, 0);

        [Fact]
        public void A_plan_draws_its_base_rooms_and_places_and_a_move_redraws_only_the_moved_object()
        {
            var placeable = Mock.Of<IPlaceable>(p => p.Key == Lamp && p.Look == new MarkLook("L", ""));
            var adapter = Mock.Of<IPlaceables>(a => a.All == ImmutableArray.Create(placeable) && a.Of(Lamp) == placeable);
            var model = new SpatialModel(new MemorySpatialStore(), adapter, Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            var room = model.Rooms.Add(ground, RoomContour.Parse("0 0;6000 0;6000 4000;0 4000"));
            model.Places.Place(Lamp, ground, new PlanPose(1000, 500, 0), 2400);
            var transform = new PlanTransform(100, 50, 0, 2);
            var plan = model.Plans.Bind(12, ground, transform);

            var items = PlanContent.Of(model, plan);

            Assert.Equal(new[] { PlanContent.BaseKeyOf(plan), SpatialRooms.KeyOf(room), Lamp }, items.Select(i => i.Key));
            Assert.Equal(transform.ToSheet(new PlanPose(1000, 500, 0)), items[2].Pose);
            Assert.Equal(2400, items[2].Height);
            Assert.All(items, i => Assert.False(string.IsNullOrEmpty(i.Hash)));
            var first = PlanReconciliation.Of(items, ImmutableArray<PlanObject<int>>.Empty);
            Assert.Equal(items.Select(i => i.Key), first.Add.Select(i => i.Key));
            Assert.True(first.Erase.IsEmpty && first.Redraw.IsEmpty);

            var drawn = ImmutableArray.Create(
                new PlanObject<int>(1, items[0].Key, items[0].Hash), new PlanObject<int>(2, items[1].Key, items[1].Hash),
                new PlanObject<int>(3, Lamp, items[2].Hash), new PlanObject<int>(4, Lamp, items[2].Hash),
                new PlanObject<int>(5, SpatialKey.Empty, "x"));
            Assert.Equal(new[] { 4, 5 }, PlanReconciliation.Of(items, drawn).Erase);

            model.Places.Move(Lamp, new PlanPose(1500, 500, 0));
            var moved = PlanContent.Of(model, plan);
            var actions = PlanReconciliation.Of(moved, drawn);

            Assert.Equal(new[] { 3 }, actions.Redraw.Select(r => r.Id));
            Assert.Equal(transform.ToSheet(new PlanPose(1500, 500, 0)), actions.Redraw[0].Item.Pose);
            Assert.Empty(actions.Add);
            Assert.Equal(new[] { 4, 5 }, actions.Erase);
            model.Plans.Bind(12, model.Levels.Add("1", 3000, 3000), transform);
            Assert.Equal(new[] { PlanContent.BaseKeyOf(plan) }, PlanContent.Of(model, plan).Select(i => i.Key));
        }
    }
}
