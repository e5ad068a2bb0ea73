using System.Linq;
using Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The board's automatic phase balance (AutoPhaseBoardBalancer solves it by ChainBalancerAlgorithm): the loads the
    /// three-phase feeders leave on each phase are the starting loads, and the single-phase feeders are spread over the
    /// phases so the loads end as even as they can; the target average counts the starting loads with the items.
    /// </summary>
    public sealed class PhaseBalanceTests
    {
        [Fact]
        public void The_rough_answer_measures_its_spread_against_the_average_of_the_starting_loads_and_the_items()
        {
            var solution = new RoughBalancerAlgorithm<Item>(Items(3, 3), new InitialHeapBalance(new[] { 6d, 0, 0 })).Solve();

            // heaps 6, 3, 3 around the average 12 / 3 = 4
            Assert.Equal(0.75, solution.GetError(), 9);
        }

        [Fact]
        public void Items_solved_in_groups_end_as_even_as_they_can_over_the_starting_loads()
        {
            var items = Items(5, 4, 4, 3, 3, 3, 2, 2, 2, 1, 1, 1);

            // 12 items over a full-search limit of 9 go in two groups of 6; the rough answer, 13, 12, 12, is out of 4 %
            var solution = new ChainBalancerAlgorithm<Item>(items, new InitialHeapBalance(new[] { 6d, 0, 0 }), 0.04, 9).Solve();

            Assert.Equal(new[] { 12d, 12, 13 }, solution.Heaps.Select(heap => heap.GroupWeight).OrderBy(weight => weight));
            Assert.Equal(12, solution.Heaps.Sum(heap => heap.Items.Count()));
        }

        private static Item[] Items(params double[] weights) => weights.Select(weight => new Item(weight)).ToArray();

        public sealed class Item : IBalancerItem
        {
            public Item(double weight) => Weight = weight;

            public double Weight { get; }
        }
    }
}
