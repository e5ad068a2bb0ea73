/*
 * Display row for the results of a single connection, built on RtmLtViewResult. It blanks cells
 * whose source value is zero or unset, then falls back to the inherited formatting. Ps is shown
 * here again, with a "3*" prefix for triple rows, although the parent class always returns empty
 * for it. Unlike RtmViewRecord, this row ignores IsEmptyLine and IsUsed in PsPrp.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Строка данных для вывода результатов расчета по отдельному присоединию
    /// </summary>
    public class RtmDisbRecord : RtmLtViewResult
    {
        [ColumnInfo(Name = "PsPrp", Text = "p", ColumnNumber = 3, Width = 8)]
        public override string PsPrp
        {
            get
            {
                // Zero power gives an empty cell. The prefixed form shows Ps unrounded, so Ps 1.5
                // on a triple row gives "3*1.5".
                if (Ps.EqualsWithEpsilon(0)) return string.Empty;
                if (IsTriple) return "3*" + DoubleParser.ToString(Ps);
                return DoubleParser.ToString(Ps);
            }
        }

        [ColumnInfo(Name = "CosTgPrp", Text = "Cos/Tg", ColumnNumber = 6, Width = 12)]
        public override string CosTgPrp
        {
            get
            {
                // TgPhi is 0 whenever CosPhi is not positive, so this blanks rows with a zero
                // cosine. Other values go to RtmViewRecord's formatting.
                if (CosPhi.EqualsWithEpsilon(0) && TgPhi.EqualsWithEpsilon(0)) return string.Empty;
                return base.CosTgPrp;
            }
        }

        [ColumnInfo(Name = "PpPrp", Text = "Pp", ColumnNumber = 11, Width = 8)]
        public override string PpPrp
        {
            get
            {
                // Without this check the parent would print "0", because Pp reads as 0 when never
                // assigned.
                if (_pp == null) return string.Empty;
                return base.PpPrp;
            }
        }

        [ColumnInfo(Name = "QpPrp", Text = "Qp", ColumnNumber = 12, Width = 8)]
        public override string QpPrp
        {
            get
            {
                if (_qp == null) return string.Empty;
                return base.QpPrp;
            }
        }

        [ColumnInfo(Name = "SpPrp", Text = "Sp", ColumnNumber = 13, Width = 8)]
        public override string SpPrp
        {
            get
            {
                // Sp reads 0 when either component is unset; this shows an empty cell instead.
                if (_pp == null || _qp == null) return string.Empty;
                return base.SpPrp;
            }
        }

        [ColumnInfo(Name = "IpPrp", Text = ElsLocalizationDictionary.Iр_А, ColumnNumber = 14, Width = 8)]
        public override string IpPrp
        {
            get
            {
                // Zero current is blanked; other values use the parent's two-place rounding.
                if (Ip.EqualsWithEpsilon(0)) return string.Empty;
                return base.IpPrp;
            }
        }
    }
}
