/*
 * Result row deriving from RtmLtViewRecord that fills back the coefficient, effective-number, Kp
 * and calculated-power columns. It hides most of them when the stored value is not positive.
 * Unlike RtmViewRecord, these getters ignore IsEmptyLine and IsUsed and do not scale the
 * coefficients for triple rows; only Pp, Qp and Sp are tripled. Values are rounded to two places
 * and turned into text with Convert.ToString.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;
using System;

namespace Prisarix.Electrica
{
    public class RtmLtViewResult : RtmLtViewRecord
    {
        [ColumnInfo(Name = "NPrp", Text = "n", ColumnNumber = 1, Width = 8)]
        public override string NPrp
        {
            get
            {
                // Non-positive counts blank the cell. Positive counts go through RtmViewRecord,
                // where IsEmptyLine can still blank them.
                if (Count <= 0) return string.Empty;
                return base.NPrp;
            }
        }

        [ColumnInfo(Name = "PnPrp", Text = ElectricaCalcLocalizationDictionary.Рном_кВт, ColumnNumber = 3, Width = 8)]
        public override string PnPrp
        {
            get
            {
                // A positive Pn then passes RtmLtViewRecord's unused check ("-") and
                // RtmViewRecord's triple prefix, so Pn 5 on a triple row gives "3*5".
                if (Pn <= 0) return string.Empty;
                return base.PnPrp;
            }
        }

        /// <summary>
        /// p is not shown in this layout; RtmDisbRecord overrides it again.
        /// </summary>
        [ColumnInfo(Name = "PsPrp", Text = "p", ColumnNumber = 2, Width = 8)]
        public override string PsPrp => string.Empty;

        [ColumnInfo(Name = "KiPrp", Text = ElsLocalizationDictionary.Ки_о_е_, ColumnNumber = 4, Width = 8)]
        public override string KiPrp
        {
            get
            {
                // Ki of zero or less, including the default 0, gives an empty cell, whereas
                // RtmViewRecord would print "0".
                if (Ki <= 0) return string.Empty;
                return Convert.ToString(Math.Round(Ki, 2));
            }
        }

        [ColumnInfo(Name = "KiPnPrp", Text = ElectricaCalcLocalizationDictionary.KиPрном_кВт, ColumnNumber = 6, Width = 8)]
        public override string KiPnPrp
        {
            get
            {
                // No tripling here, unlike RtmViewRecord.KiPnPrp: KiPn 2 on a triple row shows 2,
                // not 6.
                if (KiPn <= 0) return string.Empty;
                return Convert.ToString(Math.Round(KiPn, 2));
            }
        }

        [ColumnInfo(Name = "KiPnTgPrp", Text = ElectricaCalcLocalizationDictionary.KиPрномtg_кВт300, ColumnNumber = 7, Width = 8)]
        public override string KiPnTgPrp
        {
            get
            {
                if (KiPnTg <= 0) return string.Empty;
                return Convert.ToString(Math.Round(KiPnTg, 2));
            }
        }

        [ColumnInfo(Name = "Nps2Prp", Text = "n*p^2", ColumnNumber = 8, Width = 8)]
        public override string Nps2Prp
        {
            get
            {
                if (NPs2 <= 0) return string.Empty;
                return Convert.ToString(Math.Round(NPs2, 2));
            }
        }
        
        [ColumnInfo(Name = "NefPrp", Text = Sp130LocalizationDictionary.nэ, ColumnNumber = 10, Width = 8)]
        public override string NefPrp
        {
            get
            {
                if (Nef <= 0) return string.Empty;
                return Convert.ToString(Math.Round(Nef, 2));
            }
        }

        [ColumnInfo(Name = "KpPrp", Text = "Kp", ColumnNumber = 11, Width = 8)]
        public override string KpPrp
        {
            get
            {
                if (Kp <= 0) return string.Empty;
                return Convert.ToString(Math.Round(Kp, 2));
            }
        }

        [ColumnInfo(Name = "PpPrp", Text = "Pp", ColumnNumber = 12, Width = 8)]
        public override string PpPrp => Convert.ToString(Math.Round(IsTriple ? 3 * Pp : Pp, 2));

        [ColumnInfo(Name = "QpPrp", Text = "Qp", ColumnNumber = 13, Width = 8)]
        public override string QpPrp => Convert.ToString(Math.Round(IsTriple ? 3 * Qp : Qp, 2));

        [ColumnInfo(Name = "SpPrp", Text = "Sp", ColumnNumber = 14, Width = 8)]
        public override string SpPrp => Convert.ToString(Math.Round(IsTriple ? 3 * Sp : Sp, 2));

        [ColumnInfo(Name = "IpPrp", Text = ElsLocalizationDictionary.Iр_А, ColumnNumber = 15, Width = 8)]
        public override string IpPrp => Convert.ToString(Math.Round(Ip, 2));
    }
}
