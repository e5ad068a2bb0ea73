/*
 * Runs the light calculation for a read-only list of input zones.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    public interface ILpmProgressCalculation
    {
        void Run(IReadOnlyList<LpmInputData> zones);
    }
}
