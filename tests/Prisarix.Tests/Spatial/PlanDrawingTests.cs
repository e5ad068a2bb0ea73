using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// What a storey's plan draws on its sheet (the plan content of the spatial model and the reconciliation of the
    /// drawing with it): the plan's base first, then the storey's rooms and placed objects, each at its place on the
    /// sheet and with a fingerprint of how it looks; the drawing then adds what is missing, redraws only what changed
    /// and erases what no one wants, a second copy and an object of no key among them. The storey's first plan among the
    /// sheets also draws the floor: a rectangle around all it holds, 10 m wider each way and on a 10 m grid, kept as one
    /// contour (the same ring in any order stays, another is reshaped, copies are erased).
    /// </summary>
    public sealed class PlanDrawingTests
    {
        [Fact]
        public void The_first_plan_of_a_storey_draws_its_floor_around_what_it_holds_on_a_ten_metre_grid()
        {
            var nothingPlaced = Mock.Of<IPlaceables>(a => a.All == ImmutableArray<IPlaceable>.Empty);
            var model = new SpatialModel(new MemorySpatialStore(), nothingPlaced, Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            model.Rooms.Add(ground, RoomContour.Parse("0 0;6000 0;6000 4000;0 4000"));
            var plan = model.Plans.Bind(12, ground, new PlanTransform(0, 0, 0, 0.01));
            var second = model.Plans.Bind(13, ground, new PlanTransform(500, 0, 0, 0.01));
            var papers = ImmutableArray.Create(12, 13);

            var outline = PlanFloorOutline.Of(model, plan, papers, ImmutableArray.Create(new PlanPoint(250, 5)));

            Assert.Equal(new[] { new PlanPoint(-100, -100), new PlanPoint(400, -100), new PlanPoint(400, 200), new PlanPoint(-100, 200) }, outline);
            Assert.Empty(PlanFloorOutline.Of(model, second, papers, ImmutableArray<PlanPoint>.Empty));
            Assert.True(FloorReconciliation.Of(outline, ImmutableArray<FloorObject<int>>.Empty).Create);
            var same = new FloorObject<int>(1, outline.Reverse().ToImmutableArray());
            var other = new FloorObject<int>(2, ImmutableArray.Create(new PlanPoint(0, 0), new PlanPoint(1, 0), new PlanPoint(1, 1)));
            Assert.True(FloorReconciliation.Of(outline, ImmutableArray.Create(same)).IsEmpty);
            var kept = FloorReconciliation.Of(outline, ImmutableArray.Create(other, same, same with { Id = 3 }));
            Assert.Equal(new[] { 2, 3 }, kept.Erase);
            Assert.Empty(kept.Reshape);
            var reshaped = FloorReconciliation.Of(outline, ImmutableArray.Create(other, other with { Id = 4 }));
            Assert.Equal(new[] { 4 }, reshaped.Erase);
            Assert.Equal(new[] { 2 }, reshaped.Reshape);
        }

        [Fact]
        public void A_rooms_label_lines_are_centred_on_its_centre()
        {
            // the font manager measures nothing here, so a line is as high as the font and one height wide a character
            var layout = new PlanLabel(Mock.Of<ICwCadFontManager>()).Centred(ImmutableArray.Create("A", "BB"), 2.5);

            // lines stand on their corner, 1.4 heights apart: from -3 to 3 around the centre
            Assert.Equal(new[] { (-1.25, 0.5), (-2.5, -3.0) }, layout.Corners.Select(c => (c.X, c.Y)));
        }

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
