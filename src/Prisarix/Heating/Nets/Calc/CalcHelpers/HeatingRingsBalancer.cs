/*
 * Balances a heating calculation network by resizing its regulation fixtures one at a time, taking
 * the fixture shared by the most rings first. Each fixture is paired with the rings that pass
 * through it, and the pairs go into a max-heap ordered by ring count. Fixtures on no ring or on
 * the main ring keep their real Kv as calculated Kv. Every other fixture is auto-selected against
 * its ring with the smallest regulation pressure difference. The resulting change in its pressure
 * loss is then passed to the updater, which lowers the differences of that fixture's rings.
 */
using System;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Module;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;
using Prisarix.Utils.Collections;
using Prisarix.Collections.Heap;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    [Component]
    internal  sealed class HeatingRingsBalancer : IHeatingRingsBalancer {
        private readonly IHeatingRegulationFixtureAutoSelector _fixtureAutoSelector;
        private readonly IHeatingRingsPressureDifferencesUpdater _ringsPressureDifferencesUpdater;
        private readonly IHtSettingService _htSettingService;

        #region CTOR

        public HeatingRingsBalancer(IHeatingRegulationFixtureAutoSelector fixtureAutoSelector, 
            IHeatingRingsPressureDifferencesUpdater ringsPressureDifferencesUpdater, IHtSettingService htSettingService) {
                _fixtureAutoSelector = fixtureAutoSelector;
            _ringsPressureDifferencesUpdater = ringsPressureDifferencesUpdater;
            _htSettingService = htSettingService;
        }

        #endregion

        #region Методы

        public void BalanceCalculationNet(IHeatingCalcNetwork heatingCalcNetwork) {
            var regulationFixtures = heatingCalcNetwork.RegulationFixtures;
            // Each ring's objects are put into a set once, so the per-fixture membership tests are
            // hash lookups; a duplicate ring would make ToDictionary throw.
            var quickRingsHash = heatingCalcNetwork.Rings.ToDictionary(ring => ring, 
                    ring => new HashSet<IHeatingCalcModelObject>(ring.Objects));
            //приоритетная очередь по количеству колец, находящихся на фиксации
            var fixturePriority = new MaxHeap<FixtureRingsInfo>(regulationFixtures.Select(currentFixture => new FixtureRingsInfo(currentFixture, heatingCalcNetwork.Rings.Where(r => quickRingsHash[r].Contains(currentFixture)))));
            var mainRing = heatingCalcNetwork.MainRing;
            //пока есть зафиксированные кольца
            while (fixturePriority.Any()) {
                // Removes the fixture lying on the most rings, because CompareTo ranks fixtures by
                // ring count only.
                var currentFixture = fixturePriority.ExtractDominating();
                // After this check the fixture has at least one ring, which is built by the same
                // membership test used below, so the First call cannot run on an empty sequence.
                if (currentFixture.Rings.Count == 0 || currentFixture.Rings.Contains(mainRing)) {
                    currentFixture.Fixture.CalculatedKv = currentFixture.Fixture.RealKv;
                    continue;
                }
                // Read before auto-selection so that the difference afterwards is the change
                // caused by the new choice; for example, 3 kPa before and 5 kPa after passes 2 to
                // the updater.
                var oldRealPressureLoss = currentFixture.Fixture.RealPressureLoss;
                // The fixture is sized against its ring with the smallest current regulation
                // pressure difference.
                var leastDiffRing = heatingCalcNetwork.Rings.Where(r => quickRingsHash[r].Contains(currentFixture.Fixture)).OrderBy(r => r.RegulationPreassureDiff).First();
                _fixtureAutoSelector.AutoSelectFixture(currentFixture.Fixture, leastDiffRing, _htSettingService.Settings.AllowedRingsPressureDifference);
                // Only this fixture's rings are changed. Fixtures still in the heap see the new
                // values because their least-difference ring is recomputed from the live ring
                // values, not from the heap.
                _ringsPressureDifferencesUpdater.UpdateRingsPressureDifferences(currentFixture.Rings, currentFixture.Fixture.RealPressureLoss - oldRealPressureLoss);
            }
        }
        #endregion


        /// <summary>
        /// Ring count is the only ordering key, which is what drives the max-heap.
        /// </summary>
        private sealed class FixtureRingsInfo : IComparable {
            public FixtureRingsInfo(IHeatingCalcRegulationFixtureModelObject fixture, IEnumerable<IHeatingCirculatingRing> rings) {
                Fixture = fixture;
                // The min-heap is ordered by regulation pressure difference as it stands at
                // construction; this class reads only its Count and Contains.
                Rings = new MinHeap<IHeatingCirculatingRing>(rings, new ComparerByComparison<IHeatingCirculatingRing>((r1, r2)=> r1.RegulationPreassureDiff.CompareTo(r2.RegulationPreassureDiff)));
            }
            public IHeatingCalcRegulationFixtureModelObject Fixture { get; }
            public MinHeap<IHeatingCirculatingRing> Rings { get; }
            public int CompareTo(object other) {
                if (other is FixtureRingsInfo fixtureRings)
                    return Rings.Count.CompareTo(fixtureRings.Rings.Count);
                // Any object that is not a FixtureRingsInfo compares as smaller than this one.
                return 1;
            }
        }
    }
}
