/*
 * Declares showing the report from ordered PcData, an RtmViewRecord list and a settable parent
 * form.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Prisarix.Electrica.Calc;
using Prisarix.ModuleBase;

namespace Prisarix.Electrica;

/// <summary>
/// Сервис вывода расчета РТМ
/// </summary>
public interface IElRtmViewService : ICwComponent
{
    void ShowRtmReport(IReadOnlyList<PcData> orderedCalculationData);

    List<RtmViewRecord> RtmDataList { get; }
    /// <summary>
    /// May be null.
    /// </summary>
    Form? ParentForm { get; set; }

}
