/*
 * A calculable Acad object that returns its consumer data and supply objects, and exposes its
 * phase count, calculation result and lower-voltage options. Callers can switch on or off whether
 * its power is calculated.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Calc;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.SCS;
using ObjectLib.WireCommon.CaeFider.Model;
using ObjectLib.WireCommon.Db.DbFider;

public interface IElSupplyObject : IPowerCalcObject, IAcadObject
{
    /// <summary>
    /// Потребителские данные устройства.
    /// </summary>
    List<IConsumerData> GetConsumerData();

    bool IsPowerCalculate
    {
        get;
        set;
    }

    /// <summary>
    /// IShellBusBuilder.GetSupplyCalcObjects takes the same isAlert flag, but it works per fider
    /// and returns a List.
    /// </summary>
    IReadOnlyList<IElSupplyObject> GetSupplyCalcObjects(bool isAlert);

    PhaseCountEnum PhaseCount
    {
        get;
    }

    /// <summary>
    /// The attribute labels CalcResult for shell reports with the localized calc result text.
    /// </summary>
    [Reports.ShellReport.ElShellReportField(Text = CAE.Localization.CaeProjectLocalizationDictionary.CalcResult)]
    IScsPwCalcResult CalcResult
    {
        get;
    }

    void CalcResultModify();

    bool UseLowerU
    {
        get;
    }

    double LowerU1F
    {
        get;
    }

    double LowerU3F
    {
        get;
    }
}
