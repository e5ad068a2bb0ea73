/*
 * Holds the short-circuit data for one point: five sequence resistances, shock current and
 * coefficient, phase count, chain lists and six ScsElKzCurrent objects, a minimum and a maximum
 * for each of three fault types. The two Calculate methods push this point's resistances into
 * either the three minimum or the three maximum objects and then run a Calc method on each with
 * the given voltages. The resistances therefore have to be set, for example through
 * SetResistanceFrom, before a Calculate call. The six current objects are created with the
 * instance, but the fider ones are not.
 */
using System;
using System.Collections.Generic;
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
    /// Результат расчета токов КЗ в точке
    /// </summary>
    [UgoType(2044, Text = "ScsElKzResult", Version = ScsElKzResult.Version)]
    public sealed class ScsElKzResult : IScsElKzResult
    {
        /// <summary>
        /// Passed to the UgoType attribute on this class.
        /// </summary>
        public const int Version = 2;
        #region Min, Max КЗ

        /// <summary>
        /// Минимальное трехфазное КЗ
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imin_3, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imin_3)]
        public ScsElKzCurrent Ikz_min_1 { get; set; } = new ScsElKzCurrent();

        /// <summary>
        /// Максимальное трехфазное КЗ
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imax_3, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imax_3)]
        public ScsElKzCurrent Ikz_max_1 { get; set; } = new ScsElKzCurrent();

        /// <summary>
        /// Минимальное однофазное КЗ
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imin_1, ReadOnly = true)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(PhaseCountThree))]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imin_1)]
        public ScsElKzCurrent Ikz_min_2 { get; set; } = new ScsElKzCurrent();

        /// <summary>
        /// максимальное однофазное КЗ
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imax_1, ReadOnly = true)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(PhaseCountThree))]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imax_1)]
        public ScsElKzCurrent Ikz_max_2 { get; set; } = new ScsElKzCurrent();

        /// <summary>
        /// Минимальное Двухфазное
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imin_2, ReadOnly = true)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(PhaseCountThree))]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imin_2)]
        public ScsElKzCurrent Ikz_min_3 { get; set; } = new ScsElKzCurrent();

        /// <summary>
        /// максимальное Двухфазное
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Imax_2, ReadOnly = true)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(PhaseCountThree))]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Imax_2)]
        public ScsElKzCurrent Ikz_max_3 { get; set; } = new ScsElKzCurrent();

        #endregion



        /// <summary>
        /// Read by CalcPhaseNull on the current objects after it is copied into them.
        /// ClearResistance zeroes it.
        /// </summary>
        [UgoProperty]
        public double Znull { get; set; }

        //Активное сопротивление прямой последовательности
        [UgoProperty]
        public double Rkz_up { get; set; }

        //Реактивное сопротивление прямой последовательности
        [UgoProperty]
        public double Xkz_up { get; set; }

        //Активное сопротивление нулевой последовательности
        [UgoProperty]
        public double Rkz_up_0 { get; set; }

        //Реактивное сопротивление нулевой последовательности
        [UgoProperty]
        public double Xkz_up_0 { get; set; }

        /// <summary>
        /// Defaults to 1.0. No method shown here changes it.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.KoeffUdarnogoToka)]
        public double KShock { get; set; } = 1.0;


        /// <summary>
        /// Defaults to 3 and is hidden from the property grid.
        /// </summary>
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = "PhaseCount", Visible = false)]
        public int PhaseCount { get; set; } = 3;

        /// <summary>
        /// Zeroes only the five resistances and clears IsCalculated. The six current objects,
        /// KShock, Ishock and the chains keep their values.
        /// </summary>
        public void ClearResistance()
        {
            Znull = 0.0;

            Rkz_up = 0.0;
            Xkz_up = 0.0;

            Rkz_up_0 = 0;
            Xkz_up_0 = 0;

            IsCalculated = false;
        }

        /// <summary>
        /// Carries no UgoProperty attribute, and in this class it is only ever set to false, by
        /// ClearResistance.
        /// </summary>
        public bool IsCalculated { get; set; }

        /// <summary>
        /// Ударный ток
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.UdarnyjTok)]
        public double Ishock { get; set; }



        [Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.UdarnyjTok,
            Description = WireCommonLocalizationDictionary.IshockDescription,
            ReadOnly = true)]
        public string IShock_str
        {
            // Formats Ishock with the same TokKzValue format as Ikz_str on the current objects.
            get => string
            .Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.TokKzValue)
            , DoubleParser.ToString(Math.Round(Ishock, 2), null));
        }

        [Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.KoeffUdarnogoToka,
            ReadOnly = true)]
        public string KShock_str
        {
            get => DoubleParser.ToString(Math.Round(KShock, 2), null);
        }

        /// <summary>
        /// Leaves the six current objects freshly created and the fider currents and chains null.
        /// </summary>
        public ScsElKzResult()
        {
        }

        /// <summary>
        /// Copies only the resistances. Current objects start new, chains stay null, and KShock and
        /// PhaseCount keep their defaults of 1.0 and 3.
        /// </summary>
        public ScsElKzResult(ScsElKzResult source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            SetResistanceFrom(source);
        }

        /// <summary>
        /// The null check throws before any field is touched, so a failed call leaves this instance
        /// unchanged.
        /// </summary>
        public void SetResistanceFrom(ScsElKzResult source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            Znull = source.Znull;

            Rkz_up = source.Rkz_up;
            Xkz_up = source.Xkz_up;
            Rkz_up_0 = source.Rkz_up_0;
            Xkz_up_0 = source.Xkz_up_0;
        }

        /// <summary>
        /// Only non-null lists replace this instance's lists, so a null in the source keeps the
        /// existing value. The list reference is shared, not copied.
        /// </summary>
        public void SetChainsFrom(ScsElKzResult source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));

            if (source.MinChainFromThis != null)
            {
                this.MinChainFromThis = source.MinChainFromThis;
            }

            if (source.ChainBefore != null)
            {
                this.ChainBefore = source.ChainBefore;
            }
        }



        /// <summary>
        /// For each chosen object, resistances are copied before the Calc call, because the Calc
        /// methods read them. Objects _1, _2 and _3 get the one-phase, two-phase and three-phase
        /// formulas at U380. Each object's Rarc is not set here, so whatever value it already holds
        /// is used.
        /// </summary>
        public void CalculateGostIkz(bool isMin, double U220, double U380)
        {
            if (isMin)
            {
                Ikz_min_1.SetResistanceFrom(this);
                Ikz_min_2.SetResistanceFrom(this);
                Ikz_min_3.SetResistanceFrom(this);

                Ikz_min_1.CalcGostOnePhaseIkz(U380);
                Ikz_min_2.CalcGostTwoPhaseIkz(U380);
                Ikz_min_3.CalcGostThreePhaseIkz(U380);
            }
            else
            {
                Ikz_max_1.SetResistanceFrom(this);
                Ikz_max_2.SetResistanceFrom(this);
                Ikz_max_3.SetResistanceFrom(this);

                Ikz_max_1.CalcGostOnePhaseIkz(U380);
                Ikz_max_2.CalcGostTwoPhaseIkz(U380);
                Ikz_max_3.CalcGostThreePhaseIkz(U380);
            }
        }

        /// <summary>
        /// Провести расчет токов короткого замыкания по заново посчитанному сопротивлению
        /// Где расчет тока однофазного по фазе и ноли
        /// </summary>
        public void CalculatePhaseNullIkz(bool isMin, double U220, double U380)
        {
            // Matches CalculateGostIkz except that object _1 uses CalcPhaseNull at U220. IsZ
            // becomes true only on that object.
            if (isMin)
            {

                Ikz_min_1.SetResistanceFrom(this);
                Ikz_min_2.SetResistanceFrom(this);
                Ikz_min_3.SetResistanceFrom(this);
                Ikz_min_1.CalcPhaseNull(U220);
                Ikz_min_2.CalcGostTwoPhaseIkz(U380);
                Ikz_min_3.CalcGostThreePhaseIkz(U380);
            }
            else
            {
                Ikz_max_1.SetResistanceFrom(this);
                Ikz_max_2.SetResistanceFrom(this);
                Ikz_max_3.SetResistanceFrom(this);
                Ikz_max_1.CalcPhaseNull(U220);
                Ikz_max_2.CalcGostTwoPhaseIkz(U380);
                Ikz_max_3.CalcGostThreePhaseIkz(U380);
            }
        }





        #region  Токи в фидере (ветке кабельной сети для тупиковой схемы)

        /// <summary>
        /// These properties have no initializer and stay null unless assigned.
        /// </summary>
        public ScsElKzCurrent Ikz_min_1_fider { get; set; }

        public ScsElKzCurrent Ikz_min_2_fider { get; set; }

        public ScsElKzCurrent Ikz_min_3_fider { get; set; }


        #endregion

        public EtConnNetItem KzObject { get; set; }

        /// <summary>
        /// Returns a fixed localized label, not any computed value.
        /// </summary>
        public override string ToString()
        {
            return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Rezultat_m);
        }

        /// <summary>
        /// Both chain lists are replaced only through SetChainsFrom or a direct set.
        /// </summary>
        public List<IChainSegment> ChainBefore { get; set; }

        public List<IChainSegment> MinChainFromThis { get; set; }
    }
}
