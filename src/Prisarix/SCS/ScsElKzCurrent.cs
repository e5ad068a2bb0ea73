/*
 * Holds one short-circuit current result for a single fault type at a point. It takes the five
 * sequence resistances from a ScsElKzResult or another instance, then computes Ikz from a supplied
 * voltage with one of four Calc methods and shows rounded, localized strings as read-only
 * properties. Each Calc method writes Zr and Zx, then Ikz, and then sets IsZ, which is true only
 * after CalcPhaseNull. The Calc methods read the copied resistances and the existing Rarc, so
 * SetResistanceFrom or SetIkzFrom has to run first.
 */
using System;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Common.Extensions;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Common.Guard;
using static Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyVisible.PropertyVisible;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// ТОКИ КОРОТКОГО ЗАМЫКАНИЯ
    /// </summary>
    [UgoType(2045, Text = "ScsElKzCurrent", Version = ScsElKzCurrent.Version)]
    public class ScsElKzCurrent : IScsElKzCurrent
    {
        public const int Version = 2;
        /// <summary>
        /// Copies only the five sequence resistances. Rarc, Zr, Zx, Ikz and IsZ keep their values,
        /// so a Rarc set earlier still feeds the next Calc call.
        /// </summary>
        public void SetResistanceFrom(ScsElKzResult result)
        {
            Znull = result.Znull;
            Rkz_up = result.Rkz_up;
            Rkz_up_0 = result.Rkz_up_0;
            Xkz_up = result.Xkz_up;
            Xkz_up_0 = result.Xkz_up_0;
        }
        [UgoProperty]
        public double Znull { get; set; }

        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(KzCurrentIsZ))]
        [Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Impedantz_sootvetstv,
            Description = WireCommonLocalizationDictionary.ZnullDescription,
            ReadOnly = true)]
        public string Znull_str
        {
            // Rounds Znull to two decimals before formatting, so 0.12345 is shown as the text
            // DoubleParser gives for 0.12 inside the localized format string.
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Znull, 2), null));
        }
        //Активное сопротивление прямой последовательности
        [UgoProperty]
        public double Rkz_up { get; set; }

        /// <summary>
        /// This R1 string has a different dynamic filter type than Znull_str, as do the X1, R0 and
        /// X0 strings below.
        /// </summary>
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(KzCurrentIsZFalse))]
        [Prisarix.Reflection.Property(
            Text = "R1",
            Description = WireCommonLocalizationDictionary.AktivnojeSoprotivleniePriamojPosledovatelnosti,
            ReadOnly = true)]
        public string Rkz_up_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Rkz_up, 2), null));
        }

        //Реактивное сопротивление прямой последовательности
        [UgoProperty]
        public double Xkz_up { get; set; }
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(KzCurrentIsZFalse))]
        [Prisarix.Reflection.Property(
            Text = "X1",
            Description = WireCommonLocalizationDictionary.ReaktivnojeSoprotivleniePriamojPos,
            ReadOnly = true)]
        public string Xkz_up_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Xkz_up, 2), null));
        }

        //Активное сопротивление нулевой последовательности
        [UgoProperty]
        public double Rkz_up_0 { get; set; }

        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(KzCurrentIsZFalse))]
        [Prisarix.Reflection.Property(
            Text = "R0",
            Description = WireCommonLocalizationDictionary.AktivnojeSoprotivleniePriamojNulevojP,
            ReadOnly = true)]
        public string Rkz_up_0_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Rkz_up_0, 2), null));
        }

        //Реактивное сопротивление нулевой последовательности
        [UgoProperty]
        public double Xkz_up_0 { get; set; }

        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(KzCurrentIsZFalse))]
        [Prisarix.Reflection.Property(
            Text = "X0",
            Description = WireCommonLocalizationDictionary.ReaktivnojeSoprotivlenieNulevojPosle,
            ReadOnly = true)]
        public string Xkz_up_0_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Xkz_up_0, 2), null));
        }

        /// <summary>
        /// Сопротивление в точке
        /// </summary>
        [UgoProperty]
        public double Rarc { get; set; }

        /// <summary>
        /// Rarc_str has no dynamic filter, unlike the resistance strings above.
        /// </summary>
        [Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.ActivnojeSoprotivlenieDugiVPointe,
            Description = WireCommonLocalizationDictionary.RarcDescription,
            ReadOnly = true)]
        public string Rarc_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RoundValueStringFormat),
                    DoubleParser.ToString(Math.Round(Rarc, 2), null));
        }
        /// <summary>
        /// Written by every Calc method and by SetIkzFrom, and reported through ElShellReportField.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.TokKzVDanojeTochke)]
        public double Ikz { get; set; }

        /// <summary>
        /// Gives the same rounded number as ToString without the localized format.
        /// </summary>
        public string IkzRoundVal
        {
            get
            {
                return DoubleParser.ToString(Math.Round(this.Ikz, 2), null);
            }
        }

        [Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.TokKzVDanojeTochke,
            ReadOnly = true)]
        public string Ikz_str
        {
            get => string
                .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.TokKzValue),
                    DoubleParser.ToString(Math.Round(Ikz, 2), null));
        }

        /// <summary>
        /// Defaults to false. The three Calc methods that use the sequence resistances clear it,
        /// and CalcPhaseNull sets it.
        /// </summary>
        [UgoProperty(DefValue = false)]
        [Property(Text = "IsZ", ReadOnly = true, Visible = false)]
        public bool IsZ { get; set; }

        /// <summary>
        /// Takes Zr = 2·R1 + R0 + 3·Rarc and Zx = 2·X1 + X0, then Ikz = √3·U / |Z|. For example, R1
        /// = 0.1, R0 = 0.2, X1 = 0.05, X0 = 0.1, Rarc = 0 and U = 400 give Zr = 0.4, Zx = 0.2, |Z|
        /// ≈ 0.4472 and Ikz ≈ 1549.2.
        /// </summary>
        public void CalcGostOnePhaseIkz(double U)
        {
            Zr = 2 * Rkz_up + Rkz_up_0 + 3 * Rarc;
            Zx = 2 * Xkz_up + Xkz_up_0;

            var Zkz = Math.Sqrt(Zr * Zr + Zx * Zx);

            // An impedance within 1E-5 of zero gives Ikz = 0 instead of dividing by almost
            // nothing.
            if (Zkz.EqualsWithEpsilon(0.0, 1E-5))
            {
                Ikz = 0;
            }
            else
            {
                Ikz = Math.Sqrt(3) * U / Zkz;
            }

            IsZ = false;
        }

        /// <summary>
        ///Расчёт токов КЗ по ГОСТ-28254 по формуле (19.33) для двухфазного КЗ должен производиться по формуле
        /// </summary>
        public void CalcGostTwoPhaseIkz(double U)
        {
            // Halves the arc resistance and doubles the impedance magnitude, so Ikz = U / (2·|Z|).
            // For example, R1 = 0.3, Rarc = 0.2, X1 = 0.4 and U = 400 give |Z| ≈ 0.5657, Zkz ≈
            // 1.1314 and Ikz ≈ 353.6.
            Zr = Rkz_up + Rarc / 2;
            Zx = Xkz_up;

            var Zkz = 2 * Math.Sqrt(Zr * Zr + Zx * Zx);

            if (Zkz.EqualsWithEpsilon(0.0, 1E-5))
            {
                Ikz = 0;
            }
            else
            {
                Ikz = U / Zkz;
            }

            IsZ = false;
        }

        /// <summary>
        ///При расчётах для трёхфазного симметричного К.З. 
        /// </summary>
        public void CalcGostThreePhaseIkz(double U)
        {
            // Uses the full arc resistance and scales the magnitude by √3. For example, R1 = 0.3,
            // Rarc = 0, X1 = 0.4 and U = 400 give |Z| = 0.5, Zkz ≈ 0.866 and Ikz ≈ 461.9.
            Zr = Rkz_up + Rarc;
            Zx = Xkz_up;

            var Zkz = Math.Sqrt(3) * Math.Sqrt(Zr * Zr + Zx * Zx);

            if (Zkz.EqualsWithEpsilon(0.0, 1E-5))
            {
                Ikz = 0;
            }
            else
            {
                Ikz = U / Zkz;
            }

            IsZ = false;
        }



        /// <summary>
        /// Расчёт тока КЗ в сети 0.22 кВ 
        /// По сквозному сопротивлению до N(0)
        /// </summary>
        public void CalcPhaseNull(double U)
        {
            // Zr and Zx are filled as in the one-phase case, but Ikz here does not use them.
            Zr = 2 * Rkz_up + Rkz_up_0 + 3 * Rarc;
            Zx = 2 * Xkz_up + Xkz_up_0;

            //Если сопротивление до N(0) вместе с дугой 0 то тока нет
            if ((Znull + Rarc).EqualsWithEpsilon(0.0, 1E-5))
            {
                Ikz = 0;
            }
            else
            {
                // Current comes from Znull plus the arc alone. For example, Znull = 0.5, Rarc =
                // 0.05 and U = 220 give Ikz = 400.
                Ikz = U / (Znull + Rarc);
            }

            IsZ = true;
        }



        /// <summary>
        /// Copies the resistances and also the computed values Rarc, Zr, Zx, Ikz and IsZ, unlike
        /// SetResistanceFrom. Ikz_object is not copied.
        /// </summary>
        public void SetIkzFrom(ScsElKzCurrent kzCurrent)
        {
            Znull = kzCurrent.Znull;
            Rkz_up = kzCurrent.Rkz_up;
            Rkz_up_0 = kzCurrent.Rkz_up_0;
            Xkz_up = kzCurrent.Xkz_up;
            Xkz_up_0 = kzCurrent.Xkz_up_0;
            Zr = kzCurrent.Zr;
            Zx = kzCurrent.Zx;
            Rarc = kzCurrent.Rarc;
            Ikz = kzCurrent.Ikz;
            IsZ = kzCurrent.IsZ;
        }

        /// <summary>
        /// Item, который является результатом расчета в точке
        /// </summary>
        public object Ikz_object { get; set; }
        public override string ToString()
        {
            // Returns only the rounded Ikz number, with no localized unit format.
            return DoubleParser.ToString(Math.Round(this.Ikz, 2), null);
        }

        /// <summary>
        /// Zr and Zx hold the total active and reactive impedance from the last Calc call or
        /// SetIkzFrom.
        /// </summary>
        public double Zr { get; set; }
        public double Zx { get; set; }
    }
}
