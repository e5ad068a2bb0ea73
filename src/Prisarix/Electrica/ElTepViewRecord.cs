/*
 * Holds one row of an electrical load table. Numeric fields are set from outside, and each ...Prp
 * property turns one of them into the display text for the column that its ColumnInfo attribute
 * describes. Every numeric field defaults to -1, and that value, or an unset nullable, means no
 * value and is shown as an empty cell. Reserved replaces the nominal, installed and cosine cells
 * with "-". IsTriple makes the calculated powers show three times their stored value, while the
 * nominal power gets a "3*" prefix instead.
 */
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using Prisarix.Reflection;
using System;

namespace Prisarix.Electrica
{
    public class ElTepViewRecord : IPwViewRecord, IRecordColor, ISpLoadsViewRecord
    {
        /// <summary>
        /// Backing stores for Pp and Qp. Null means the calculated power was never assigned, so
        /// PpPrp, QpPrp, SpPrp and Sp can tell "unset" apart from any real value, including -1.
        /// </summary>
        private double? _pp;
        private double? _qp;

        [ColumnInfo(Name = "Наименование", Text = PlatformLocalizationDictionary.Название, ColumnNumber = 2, Width = 50, ReadOnly = true)]
        public string Name { get; set; }
        [ColumnInfo(Name = "PhasePrp", Text = WireCommonLocalizationDictionary.Фаза, ColumnNumber = 3, Width = 8)]
        public string PhasePrp
        {
            get
            {
                if (Phase == null) return string.Empty;
                return EnumManager.GetStringValue(typeof(ElPhaseEnum), Phase);
            }
        }

        /// <summary>
        /// A count of zero still prints "0". Only negative values, including the default -1, give
        /// an empty cell.
        /// </summary>
        [ColumnInfo(Name = "Кол-во", Text = WireCommonLocalizationDictionary.Кол_во, ColumnNumber = 4, Width = 8, ReadOnly = true)]
        public string CountPrp => Count < 0 ? string.Empty : Count.ToString();

        [ColumnInfo(Name = "Рном", Text = ElectricaCoreLocalizationDictionary.Pн_КВт, ColumnNumber = 5, Width = 11)]
        public string PnomPrp
        {
            get
            {
                if (Reserved) return "-";
                if (Pnom < 0) return string.Empty;
                // With no active power but a positive reactive nominal, the cell shows the
                // reactive value negated: Pnom 0 and Qnom 12.5 give -12.5. This is tested before
                // IsTriple, so such rows never get the "3*" prefix.
                if (Pnom.EqualsWithEpsilon(0) && Qnom > 0) return DoubleParser.ToString(Math.Round(-1 * Qnom, 2)) ?? "";
                // Triple rows keep the per-unit value and show the multiplier as text, so Pnom 4
                // gives "3*4". PpPrp, by contrast, multiplies the value.
                if (IsTriple) return "3*" + DoubleParser.ToString(Math.Round(Pnom, 2));
                return DoubleParser.ToString(Math.Round(Pnom, 2)) ?? "";
            }
        }
        [ColumnInfo(Name = "Pсум", Text = ElectricaCoreLocalizationDictionary.Pн_сум_КВт, ColumnNumber = 6, Width = 11, ReadOnly = true)]
        public string PinstPrp
        {
            get
            {
                if (Reserved) return "-";
                if (Pinst < 0) return string.Empty;
                return DoubleParser.ToString(Math.Round(Pinst, 2)) ?? "";
            }
        }
        [ColumnInfo(Name = "Косинус тока", Text = ElectricaCoreLocalizationDictionary.cosPhi_о_е_, ColumnNumber = 7, Width = 8, ReadOnly = true)]
        public string CosPhiPrp
        {
            get
            {
                if (Reserved) return "-";
                // NaN is treated like the -1 sentinel and left blank.
                if (CosPhi < 0 || double.IsNaN(CosPhi)) return string.Empty;
                return DoubleParser.ToString(Math.Round(CosPhi, 2));
            }
        }

        /// <summary>
        /// Unlike the power and cosine columns, this one does not check Reserved, so a reserved row
        /// still shows its coefficient.
        /// </summary>
        [ColumnInfo(Name = "КС", Text = ElectricaCoreLocalizationDictionary.Kр_о_е_, ColumnNumber = 8, Width = 8, ReadOnly = true)]
        public string KcPrp => Kc < 0 ? string.Empty : DoubleParser.ToString(Math.Round(Kc, 2));

        [ColumnInfo(Name = "Pрасч", Text = ElectricaCoreLocalizationDictionary.Pр_КВт, ColumnNumber = 9, Width = 11, ReadOnly = true)]
        public string PpPrp
        {
            get
            {
                if (_pp == null) return string.Empty;
                // For triple rows the stored value is multiplied before rounding, so Pp 2.5 gives
                // 7.5.
                return DoubleParser.ToString(Math.Round(IsTriple ? 3 * Pp : Pp, 2)) ?? "";
            }
        }
        [ColumnInfo(Name = "Qрасч", Text = ElectricaCoreLocalizationDictionary.Qр_КВАр, ColumnNumber = 10, Width = 11, ReadOnly = true)]
        public string QpPrp
        {
            get
            {
                if (_qp == null) return string.Empty;
                return DoubleParser.ToString(Math.Round(IsTriple ? 3 * Qp : Qp, 2)) ?? "";
            }
        }

        [ColumnInfo(Name = "Sрасч", Text = ElectricaCoreLocalizationDictionary.Sр_КВА, ColumnNumber = 11, Width = 11, ReadOnly = true)]
        public string SpPrp
        {
            get
            {
                // Both _pp and _qp are checked here, since Sp itself returns -1 when either is
                // unset.
                if (_pp == null || _qp == null) return string.Empty;
                return DoubleParser.ToString(Math.Round(IsTriple ? 3 * Sp : Sp, 2)) ?? "";
            }
        }

        [ColumnInfo(Name = "Iрасч", Text = WireCommonLocalizationDictionary.Iр_А, ColumnNumber = 12, Width = 11, ReadOnly = true)]
        public string IpPrp
        {
            get
            {
                // Current is never tripled, unlike PpPrp, QpPrp and SpPrp.
                if (Ip < 0) return string.Empty;
                return DoubleParser.ToString(Math.Round(Ip, 2)) ?? "";
            }
        }
        public bool Reserved { get; set; }
        public ElPhaseEnum? Phase { get; set; }
        /// <summary>
        /// Reading an unset value yields the -1 sentinel. Assigning any value, even -1, marks it as
        /// set.
        /// </summary>
        public double Pp { get { return _pp ?? -1; } set => _pp = value; }
        public double Qp { get { return _qp ?? -1; } set => _qp = value; }
        public double Sp
        {
            get
            {
                if (_pp == null || _qp == null) return -1;
                // Both components are known at this point, and ElPowerCalculator.Sp combines them
                // into the returned value.
                return ElPowerCalculator.Sp(Pp, Qp);
            }
        }

        /// <summary>
        /// These -1 defaults are the "no value" markers tested by the display properties above.
        /// </summary>
        public double Pnom { get; set; } = -1;
        public double Qnom { get; set; } = -1;
        public int Count { get; set; } = -1;
        public double Pinst { get; set; } = -1;
        public double CosPhi { get; set; } = -1;
        public double Kc { get; set; } = -1;
        public double Ip { get; set; } = -1;
        public bool IsTriple { get; set; }

        public CwColor RecordColor { get; set; } = CwSystemColors.ControlTextColor;
    }
}
