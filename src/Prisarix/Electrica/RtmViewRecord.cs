/*
 * Base display row. SetDataFrom copies numeric results from an IRtmRecord, and each virtual ...Prp
 * property turns one of them into the text of the column described by its ColumnInfo attribute.
 * Most getters return an empty string for a spacer row (IsEmptyLine) and "-" for a row not in use
 * (IsUsed false). Otherwise they show the value rounded to two places, tripled or prefixed with
 * "3*" for triple rows. The effective-number, Kp and calculated-power columns are blank at this
 * level and are filled by the derived RtmLtViewResult and RtmDisbRecord.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Основа для строки отображения в Ведомости расчёта нагрузок для РТМ
    /// </summary>
    public class RtmViewRecord : IRtmLoadsViewRecord, IRecordColor
    {
        /// <summary>
        /// Protected so derived rows can tell an unassigned calculated power from a real zero,
        /// since the Pp and Qp getters read null as 0.
        /// </summary>
        protected double? _pp;
        protected double? _qp;

        [ColumnInfo(Name = "NamePrp", Text = PlatformLocalizationDictionary.Наименование, ColumnNumber = 0, Width = 50)]
        public virtual string NamePrp => Name;

        [ColumnInfo(Name = "PhasePrp", Text = WireCommonLocalizationDictionary.Фаза, ColumnNumber = 1, Width = 8)]
        public string PhasePrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (Phase == null) return string.Empty;
                return EnumManager.GetStringValue(typeof(ElPhaseEnum), Phase);
            }
        }
        
        [ColumnInfo(Name = "NPrp", Text = "n", ColumnNumber = 2, Width = 8)]
        public virtual string NPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                // Count is printed as is, so 0 shows "0"; RtmLtViewResult blanks non-positive
                // counts.
                return Count.ToString();
            }
        }
        
        [ColumnInfo(Name = "PsPrp", Text = "p", ColumnNumber = 3, Width = 8)]
        public virtual string PsPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed) return "-";
                // This tests the calculated Pp, not Ps. When Pp is zero and Qnom is positive, the
                // cell shows the negated reactive nominal, so Qnom 7.5 gives -7.5. Because Pp
                // reads 0 while unset, rows without a calculated power also take this branch when
                // Qnom is positive.
                if (Pp.EqualsWithEpsilon(0) && Qnom > 0) return DoubleParser.ToString(Math.Round(-1 * Qnom, 2)) ?? "";
                // Ps is shown unrounded and prefixed on triple rows, so Ps 2.2 gives "3*2.2".
                if (IsTriple) return "3*" + DoubleParser.ToString(Ps);
                return DoubleParser.ToString(Ps);
            }
        }

        [ColumnInfo(Name = "PnPrp", Text = ElectricaCalcLocalizationDictionary.Рном_кВт, ColumnNumber = 4, Width = 8)]
        public virtual string PnPrp
        {
            get
            {
                // A non-positive Pn is blank even on unused rows, because this test comes before
                // the IsUsed one.
                if (IsEmptyLine || Pn <= 0) return string.Empty;
                if (!IsUsed) return "-";
                if (IsTriple) return "3*" + DoubleParser.ToString(Math.Round(Pn, 2));
                return Convert.ToString(Math.Round(Pn, 2));
            }
        }

        [ColumnInfo(Name = "KiPrp", Text = ElsLocalizationDictionary.Ки_о_е_, ColumnNumber = 5, Width = 8)]
        public virtual string KiPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed) return "-";
                return Convert.ToString(Math.Round(Ki, 2));
            }
        }
        
        [ColumnInfo(Name = "CosTgPrp", Text = "Cos/Tg", ColumnNumber = 6, Width = 12)]
        public virtual string CosTgPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed || double.IsNaN(CosPhi) || double.IsNaN(TgPhi)) return "-";
                // Cosine and tangent share one cell, each rounded to two places and joined by "/".
                // CosPhi 0.8 gives 0.8 and 0.75, and a zero cosine shows "-" in place of the
                // tangent.
                return Convert.ToString(Math.Round(CosPhi, 2).ToInvariantString() + "/" +
                    (CosPhi.EqualsWithEpsilon(0) ? "-" : DoubleParser.ToString(Math.Round(TgPhi, 2))));
            }
        }

        [ColumnInfo(Name = "KiPnPrp", Text = ElectricaCalcLocalizationDictionary.KиPрном_кВт, ColumnNumber = 7, Width = 8)]
        public virtual string KiPnPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed) return "-";
                // Triple rows multiply by 3, so KiPn 2 gives 6; NPs2Prp below uses 9 instead.
                if (IsTriple) return DoubleParser.ToString(Math.Round(KiPn * 3, 2)) ?? "";
                return Convert.ToString(Math.Round(KiPn, 2));
            }
        }

        [ColumnInfo(Name = "KiPnTgPrp", Text = ElectricaCalcLocalizationDictionary.KиPрномtg_кВт300, ColumnNumber = 8, Width = 8)]
        public virtual string KiPnTgPrp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed) return "-";
                if (IsTriple) return DoubleParser.ToString(Math.Round(KiPnTg * 3, 2)) ?? "";
                return Convert.ToString(Math.Round(KiPnTg, 2));
            }
        }

        [ColumnInfo(Name = "Nps2Prp", Text = "n*p^2", ColumnNumber = 9, Width = 8)]
        public virtual string Nps2Prp
        {
            get
            {
                if (IsEmptyLine) return string.Empty;
                if (!IsUsed) return "-";
                // Triple rows multiply by 9 rather than 3, so NPs2 2 gives 18.
                if (IsTriple) return DoubleParser.ToString(Math.Round(NPs2 * 9, 2)) ?? "";
                return Convert.ToString(Math.Round(NPs2, 2));
            }
        }

        [ColumnInfo(Name = "NefPrp", Text = Sp130LocalizationDictionary.nэ, ColumnNumber = 10, Width = 8)]
        public virtual string NefPrp => string.Empty;

        [ColumnInfo(Name = "KpPrp", Text = "Kp", ColumnNumber = 11, Width = 8)]
        public virtual string KpPrp => string.Empty;

        [ColumnInfo(Name = "PpPrp", Text = "Pp", ColumnNumber = 12, Width = 8)]
        public virtual string PpPrp => string.Empty;

        [ColumnInfo(Name = "QpPrp", Text = "Qp", ColumnNumber = 13, Width = 8)]
        public virtual string QpPrp => string.Empty;

        [ColumnInfo(Name = "SpPrp", Text = "Sp", ColumnNumber = 14, Width = 8)]
        public virtual string SpPrp => string.Empty;

        [ColumnInfo(Name = "IpPrp", Text = ElsLocalizationDictionary.Iр_А, ColumnNumber = 15, Width = 8)]
        public virtual string IpPrp => string.Empty;

        public bool IsEmptyLine { get; set; }

        /// <summary>
        /// Copies every numeric result and the phase from rec. Name, IsTriple, IsUsed, IsEmptyLine
        /// and RecordColor are left as they are, so the caller sets them separately. Assigning Pp
        /// and Qp here marks both as set, which makes Sp computed and lets RtmDisbRecord show Pp,
        /// Qp and Sp even when rec holds zeros.
        /// </summary>
        public void SetDataFrom(IRtmRecord rec)
        {
            Count = rec.Count;
            Qnom = rec.Qnom;
            Ps = rec.Ps;
            Pinstn = rec.Pinstn;
            Pn = rec.Pn;
            Ki = rec.Ki;
            CosPhi = rec.CosPhi;
            KiPn = rec.KiPn;
            KiPnTg = rec.KiPnTg;
            NPs2 = rec.NPs2;
            Pp = rec.Pp;
            Qp = rec.Qp;
            Ip = rec.Ip;
            Phase = rec.Phase;
            Nef = rec.Nef;
            Kp = rec.Kp;
        }

        public string Name { get; set; }
        public int Count{ get; set; }
        public double Qnom { get; set; }
        public double Ps{ get; set; }
        public double Pinstn{ get; set; }
        public double Pn{ get; set; }
        public double Ki{ get; set; }
        public double CosPhi{ get; set; }
        /// <summary>
        /// Computed from CosPhi as sqrt(1 - cos²) / cos, so CosPhi 0.8 gives sqrt(1 - 0.64) / 0.8 =
        /// 0.75. A cosine of zero or less returns 0, which keeps a zero cosine from dividing by
        /// zero. A NaN cosine, or one above 1, yields NaN.
        /// </summary>
        public double TgPhi
        {
            get
            {
                if (CosPhi <= 0) return 0;
                return Math.Sqrt(1 - CosPhi * CosPhi) / CosPhi;
            }
        }
        public double KiPn{ get; set; }
        public double KiPnTg{ get; set; }
        public double NPs2{ get; set; }
        public double Nef { get; set; }
        public double Kp{ get; set; }
        /// <summary>
        /// Unset values read as 0 here, unlike the -1 in ElTepViewRecord; assigning a value marks
        /// it as set.
        /// </summary>
        public double Pp { get { return _pp ?? 0; } set => _pp = value; }
        public double Qp { get { return _qp ?? 0; } set => _qp = value; }
        public double Sp
        {
            get
            {
                // Stays 0 until both components have been assigned, even if one of them already
                // holds a nonzero value.
                if (_pp == null || _qp == null) return 0;
                return ElPowerCalculator.Sp(Pp, Qp);
            }
        }
        public double Ip{ get; set; }
        public ElPhaseEnum? Phase{ get; set; }
        public bool IsTriple { get; set; }
        /// <summary>
        /// Rows start in use; setting this to false turns most cells into "-".
        /// </summary>
        public bool IsUsed { get; set; } = true;

        public CwColor RecordColor { get; set; } = CwSystemColors.ControlTextColor;
    }
}
