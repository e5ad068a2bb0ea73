using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Extensions;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    /// <summary>
    /// Обновление перепадов давления в кольцах, при зафиксированных узлах регулирования
    /// </summary>
    [Component]
    internal class HeatingRingsPressureDifferencesUpdater : IHeatingRingsPressureDifferencesUpdater {
        /// <summary>
        /// обновить перепады во всех кольцах
        /// </summary>
        /// <param name="rings">кольца</param>
        /// <param name="pressureIncreaseInkPa">увеличение давления в кПа</param>
        public void UpdateRingsPressureDifferences(IEnumerable<IHeatingCirculatingRing> rings, double pressureIncreaseInkPa) {
            // Rings with a zero pressure difference are skipped, because the ratio k would divide
            // by zero.
            foreach (var ring in rings.Where(r => !r.PreassureDiff.IsZero())) {
                // The ratio of regulation difference to total difference is kept. For example,
                // 6000/12000 gives k = 0.5, and after a 1 kPa increase the regulation difference
                // is 5000 and the total is 10000.
                var k = ring.RegulationPreassureDiff / ring.PreassureDiff;
                // The increase comes in kPa and the ring values are in Pa, hence the factor of
                // 1000.
                ring.RegulationPreassureDiff -= pressureIncreaseInkPa * 1000;
                ring.PreassureDiff = ring.RegulationPreassureDiff / k;
            }
        }
    }
}
