/*
 * Exposes the calculation check as an injectable service: CheckCalcs passes the network and supply
 * objects unchanged to the static ElCalcChecker.DoCheck.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Electrica.Calc.CalcChecks;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Сервис проверки расчета элементов электроснабжения
    /// </summary>
    [Component]
    public sealed class ElCalcCheckerService : IElCalcCheckService
    {
        public void CheckCalcs(IAcadNet net, IEnumerable<IElSupplyObject> powerCalcObjects)
        {
            ElCalcChecker.DoCheck(net, powerCalcObjects);
        }
    }
}
