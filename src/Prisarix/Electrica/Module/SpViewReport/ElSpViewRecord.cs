/*
 * Presents one load row of a power report as column strings. The numeric properties hold raw
 * values, with -1 meaning absent. Each ColumnInfo-tagged string property rounds and formats its
 * value, turns an absent value into an empty cell and, for several columns, shows a reserved row
 * as a dash. ColumnNumber sets the display order, so Table appears as column 7 even though it is
 * declared later. The flat variant replaces the nominal-power cell with nominal power times a
 * coefficient.
 */
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using System;

namespace Prisarix.Electrica.Module.SpViewReport;

public class ElSpViewRecord : IPwViewRecord, ISpLoadsViewRecord
{
    /// <summary>
    /// Nullable backing fields let Pp and Qp read as -1 when unset. The column getters test
    /// HasValue instead of the sign, so an explicitly set negative value still prints.
    /// </summary>
    private double? _pp;
    private double? _qp;
    [ColumnInfo(Name = "Name", Text = PlatformLocalizationDictionary.Имя, ColumnNumber = 1, Width = 70)]
    public string Name { get; set; }

    [ColumnInfo(Name = "PhasePrp", Text = WireCommonLocalizationDictionary.Фазность, ColumnNumber = 2, Width = 8)]
    public string PhasePrp => Phase == null ? string.Empty : EnumManager.GetStringValue(typeof(ElPhaseEnum), Phase);

    [ColumnInfo(Name = "CountPrp", Text = WireCommonLocalizationDictionary.Количество, ColumnNumber = 3, Width = 15)]
    public string CountPrp => Count < 0 ? string.Empty : Count.ToString();

    [ColumnInfo(Name = "PnomPrp", Text = ElectricaCoreLocalizationDictionary.Pн_КВт, ColumnNumber = 4, Width = 20)]
    public virtual string PnomPrp
    {
        get
        {
            // Reserved takes priority over every other state, and the -1 sentinel check comes
            // before the reactive case.
            if (Reserved)
            {
                return "-";
            }
            if (Pnom < 0)
            {
                return string.Empty;
            }

            // A zero active power with positive reactive nominal power shows the reactive value
            // negated, so Qnom 4 displays as the formatted -4.
            if (Pnom.EqualsWithEpsilon(0) && Qnom > 0)
            {
                var pvNom = Math.Round(-1 * Qnom, 2);
                return (DoubleParser.ToString(pvNom) ?? "");
            }

            // A triple row prefixes the per-unit value instead of multiplying it, so Pnom 1.5
            // reads as 3* followed by the formatted 1.5.
            if (IsTriple)
            {
                return "3*" + DoubleParser.ToString(Math.Round(Pnom, 2));
            }

            return DoubleParser.ToString(Math.Round(Pnom, 2)) ?? "";
        }
    }

    [ColumnInfo(Name = "PinstPrp", Text = ElectricaCoreLocalizationDictionary.Pн_сум_КВт, ColumnNumber = 5, Width = 20)]
    public string PinstPrp => Reserved ? "-" : Pinst < 0 ? string.Empty : DoubleParser.ToString(Math.Round(Pinst, 2)) ?? "";

    [ColumnInfo(Name = "CosPhiPrp", Text = ElectricaCoreLocalizationDictionary.cosPhi_о_е_, ColumnNumber = 6, Width = 20)]
    public string CosPhiPrp => Reserved ? "-" : CosPhi < 0 || double.IsNaN(CosPhi) ? string.Empty : DoubleParser.ToString(Math.Round(CosPhi, 2)) ?? "";
    
    [ColumnInfo(Name = "KcPrp", Text = ElectricaCoreLocalizationDictionary.Kс_о_е_, ColumnNumber = 8, Width = 20)]
    public string KcPrp => Kc < 0 ? string.Empty : DoubleParser.ToString(Math.Round(Kc, 2)) ?? "";

    [ColumnInfo(Name = "PpPrp", Text = ElectricaCoreLocalizationDictionary.Pр_КВт, ColumnNumber = 9, Width = 20)]
    public string PpPrp => !_pp.HasValue ? string.Empty : DoubleParser.ToString(Math.Round(IsTriple ? 3 * Pp : Pp, 2)) ?? "";

    [ColumnInfo(Name = "QpPrp", Text = ElectricaCoreLocalizationDictionary.Qр_КВАр, ColumnNumber = 10, Width = 20)]
    public string QpPrp => !_qp.HasValue ? string.Empty : DoubleParser.ToString(Math.Round(IsTriple ? 3 * Qp : Qp, 2)) ?? "";

    [ColumnInfo(Name = "SpPrp", Text = ElectricaCoreLocalizationDictionary.Sр_КВА, ColumnNumber = 11, Width = 20)]
    public string SpPrp => !_pp.HasValue || !_qp.HasValue ? string.Empty : DoubleParser.ToString(Math.Round(IsTriple ? 3 * Sp : Sp, 2)) ?? "";

    [ColumnInfo(Name = "Table", Text = KitLocalizationDictionary.Таблица, ColumnNumber = 7, Width = 50)]
    public string Table { get; set; } = string.Empty;

    [ColumnInfo(Name = "IpPrp", Text = WireCommonLocalizationDictionary.Ток_надежности_А, ColumnNumber = 13, Width = 20)]
    public string IpPrp => Ip < 0 ? string.Empty : DoubleParser.ToString(Math.Round(Ip, 2)) ?? "";
 
    /// <summary>
    /// Count defaults to -1, as do Pnom, Pinst, Kc, CosPhi and Ip below, and each of their column
    /// getters renders a negative value as an empty cell.
    /// </summary>
    public int Count { get; set; } = -1;
    public bool Reserved { get; set; }

    public ElPhaseEnum? Phase { get; set; }
    public double Pp { get => _pp ?? -1; set => _pp = value; }
    public double Qp { get => _qp ?? -1; set => _qp = value; }
    /// <summary>
    /// Derived through ElPowerCalculator from the two components, and -1 unless both have been set.
    /// </summary>
    public double Sp => _pp == null || _qp == null ? -1 : ElPowerCalculator.Sp(Pp, Qp);

    public double Pnom { get; set; } = -1;
    public double Qnom { get; set; } = -1;
    public double Pinst { get; set; } = -1;
    public double Kc { get; set; } = -1;

    public double CosPhi { get; set; } = -1;

    public bool IsTriple { get; set; }

    public CwColor RecordColor { get; set; } = CwSystemColors.ControlTextColor;
    public double Ip { get; set; } = -1;
}

public class ElFlatSpViewRecord : ElSpViewRecord
{
    public double PnomCoef { get; set; }

    [ColumnInfo(Name = "PnomPrp", Text = ElectricaCoreLocalizationDictionary.Pн_КВт, ColumnNumber = 4, Width = 20)]
    public override string PnomPrp
    {
        get
        {
            if (Reserved)
            {
                return "-";
            }
            if (Pnom < 0)
            {
                return string.Empty;
            }
            // Shows the product as two factors, so Pnom 10 and PnomCoef 0.8 give "10 * 0.8". The
            // triple and reactive cases of the base column do not apply here.
            return Math.Round(Pnom, 2).ToInvariantString() + " * " + Math.Round(PnomCoef, 3).ToInvariantString();
        }
    }
}
