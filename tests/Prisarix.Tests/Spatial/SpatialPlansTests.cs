/*
 * Binds drawing sheets to storeys through the spatial model's plans, over the in-memory store, and
 * checks the plan transform. A sheet id has one plan, and binding it again moves that plan and
 * resets its transform. An extra row added straight to the store for the same sheet is dropped on
 * the next bind. The transform tests trace a point through scale, turn and shift and back.
 */
using System;
using System.Collections.Immutable;
using Moq;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// The plans of a spatial layout (the spatial model's plans): a drawing sheet is bound to one storey with a base and
    /// scale, rebinding keeps the sheet's one plan, and a plan's transform carries points between the storey and the sheet.
    /// </summary>
    public sealed class SpatialPlansTests
    {
        [Fact]
        public void A_sheet_is_bound_to_one_storey_and_rebinding_moves_its_plan_and_drops_extra_ones()
        {
            var store = new MemorySpatialStore();
            var model = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            var first = model.Levels.Add("1", 3000, 3000);

            // Sheet 12 is bound to ground with base (100, 50), a 90-degree turn and scale 2.
            var plan = model.Plans.Bind(12, ground, new PlanTransform(100, 50, 90, 2));
            store.AddPlan(extra => { extra.PaperId = 12; extra.Level = ground; });
            // Binding sheet 12 again must reuse the first plan, move it to the first storey, reset
            // its transform and drop the extra row.
            var moved = model.Plans.Bind(12, first, PlanTransform.AtOrigin);

            Assert.Same(plan, moved);
            Assert.Equal(new[] { plan }, store.Plans);
            Assert.Same(first, plan.Level);
            Assert.Equal(PlanTransform.AtOrigin, PlanTransform.Of(plan));
            Assert.Equal(new[] { plan }, model.Plans.Of(first));
            Assert.Empty(model.Plans.Of(ground));
            Assert.Same(plan, model.Plans.OfPaper(12));
            Assert.Null(model.Plans.OfPaper(13));
            // Sheet 5 has no plan on first, so the first of the ids that does is 12.
            Assert.Same(plan, model.Plans.FirstOf(first, ImmutableArray.Create(5, 12)));
            // A zero scale throws, and the next check shows the plan stays on first.
            Assert.Throws<ArgumentOutOfRangeException>(() => model.Plans.Bind(12, ground, new PlanTransform(0, 0, 0, 0)));
            Assert.Same(first, plan.Level);
            // The same transform is no change and returns false.
            Assert.False(model.Plans.MoveBase(plan, PlanTransform.AtOrigin));
            Assert.True(model.Plans.MoveBase(plan, new PlanTransform(10, 0, 90, 2)));
            // The predicate tells which sheets still exist. While sheet 12 exists nothing goes,
            // and once it does not, its plan is removed.
            Assert.False(model.Plans.RemoveGone(paper => paper == 12));
            Assert.True(model.Plans.RemoveGone(paper => paper != 12));
            Assert.Empty(store.Plans);
        }

        [Fact]
        public void A_plans_transform_scales_turns_and_shifts_a_storey_point_onto_the_sheet_and_back()
        {
            var transform = new PlanTransform(10, 0, 90, 2);

            // Scaling (1, 0) by 2 and turning it 90 degrees gives (0, 2). Shifting by (10, 0)
            // gives (10, 2), and the turn adds 90 to 30, giving 120.
            var sheet = transform.ToSheet(new PlanPose(1, 0, 30));
            Assert.Equal(10, sheet.X, 9);
            Assert.Equal(2, sheet.Y, 9);
            Assert.Equal(120, sheet.Rotation, 9);
            // ToLevel undoes each step and brings back (1, 0) at 30 degrees.
            var back = transform.ToLevel(sheet);
            Assert.Equal(1, back.X, 9);
            Assert.Equal(0, back.Y, 9);
            Assert.Equal(30, back.Rotation, 9);
            // A NaN coordinate or a negative scale makes a transform invalid.
            Assert.False(new PlanTransform(double.NaN, 0, 0, 1).IsValid);
            Assert.False(new PlanTransform(0, 0, 0, -1).IsValid);
        }
    }
}
