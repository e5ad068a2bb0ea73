/*
 * Declares a component that is also a fider service and shows a power report from ordered PcData.
 */
using Prisarix.ModuleBase;
using System.Collections.Generic;
using Prisarix.Electrica.Calc;

namespace Prisarix.Electrica;

public interface IElPowerReportViewService : ICwComponent, IElFiderService
{
    void ShowPwReport(IReadOnlyList<PcData> orderedCalculationData);
}
