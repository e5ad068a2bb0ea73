/*
 * Holds the results of a power calculation. The design inputs (installed and calculated power,
 * calculated and start current, power factor and the three phase values) are each kept in a
 * DesignParameter set to two-decimal rounding, and plain double properties read and write those
 * same objects. Next to them sit the "Normal" output values, voltage-drop figures, phase leakage
 * currents, phase imbalance and a short-circuit result. Attributes decide where each member
 * appears in the property grid, in which category and order, and which members go into shell
 * reports. The string and rounded double "Prp" members are read-only display forms. Several
 * getters derive their value on each read rather than returning it as stored: LeakI, DeltaU,
 * CosPhi, IstartDp and IstartNormal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyBuilder.PropertyBuilder;
using static Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS
{
    /// <summary>
    /// Persisted element type; Version is written with the stored data, so a change to the set of
    /// stored properties goes with a change to Version.
    /// </summary>
    [UgoType(2043, Text = "PwCalcResult", Version = Version)]
    [SuppressMessage("Style", "IDE1006:Имена элементов находятся в неподходящем регистре")]
    public sealed class ScsPwCalcResult : IScsPwCalcResult
    {
        /// <summary>
        /// Bumped when the stored layout of this result changes.
        /// </summary>
        public const int Version = 4;

        /// <summary>
        /// Every stored parameter starts rounded to two decimals, the same rounding each setter
        /// forces on an assigned value.
        /// </summary>
        private DesignParameter _pinst = new DesignParameter(2);
        private DesignParameter _pcalc = new DesignParameter(2);
        private DesignParameter _icalc = new DesignParameter(2);
        private DesignParameter _cosPhi = new DesignParameter(2);
        private DesignParameter _istart = new DesignParameter(2);
        /// <summary>
        /// These three back the per-phase parameters SaDp, SbDp and ScDp, and through them the
        /// plain Sa, Sb and Sc.
        /// </summary>
        private DesignParameter _sa = new DesignParameter(2);
        private DesignParameter _sb = new DesignParameter(2);
        private DesignParameter _sc = new DesignParameter(2);

        /// <summary>
        /// Raw percentage with no rounding. It is added to FiderDeltaU in DeltaU and shown in the
        /// grid only through UpperDeltaUPrp.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.UpperDeltaU)]
        public double UpperDeltaU { get; set; }

        /// <summary>
        /// Rounds before formatting with DoubleParser and then appends " %". For example, 1.236 is
        /// rounded to 1.24 before it is turned into text.
        /// </summary>
        [PropertyOrder(201)]
        [Property(Text = WireCommonLocalizationDictionary.UpperDeltaU, Category = WireCommonLocalizationDictionary.CategoryElResult, ReadOnly = true)]
        public string UpperDeltaUPrp => DoubleParser.ToString(Math.Round(UpperDeltaU, 2), null) + " %";

        /// <summary>
        /// The three phase magnitudes are the only inputs to LeakI, which has no setter and carries
        /// no UgoProperty of its own.
        /// </summary>
        [UgoProperty]
        public double LeakIa { get; set; }

        [UgoProperty]
        public double LeakIb { get; set; }

        [UgoProperty]
        public double LeakIc { get; set; }

        /// <summary>
        /// Recomputed on every read from LeakIa, LeakIb and LeakIc, so it always follows the
        /// current phase values.
        /// </summary>
        [ElShellReportField(Text = WireCommonLocalizationDictionary.LeakI)]
        public double LeakI
        {
            get
            {
                // Each phase leakage current is a vector in the XY plane; phase A lies on the X
                // axis.
                Point3d a = new Point3d(LeakIa, 0, 0);
                // All three vectors start on the X axis; only the rotations below separate B and C
                // from A.
                Point3d b = new Point3d(LeakIb, 0, 0);
                Point3d c = new Point3d(LeakIc, 0, 0);
                // Phase B is turned by 120 degrees and phase C by 240 degrees around Z; a zero or
                // negative magnitude is left unrotated.
                if (LeakIb > 0)
                    b = b.RotateBy(2 * Math.PI / 3, new Point3d(0, 0, 1));
                if (LeakIc > 0)
                    c = c.RotateBy(4 * Math.PI / 3, new Point3d(0, 0, 1));

                // Length of the vector sum. Three equal phases give about 0; a=1, b=1, c=0 gives
                // 1, because A and B are 120 degrees apart.
                return (a + b + c).Length();
            }
        }

        /// <summary>
        /// The localized format string gets the rounded LeakI as its only argument, so the
        /// surrounding text comes from the localization dictionary.
        /// </summary>
        [PropertyOrder(111)]
        [Property(Text = WireCommonLocalizationDictionary.LeakI, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams, ReadOnly = true)]
        public string LeakIStr => string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LeakIKzUpLowFormat), DoubleParser.ToString(Math.Round(LeakI, 2), null));

        /// <summary>
        /// Raw percentage, combined with UpperDeltaU in DeltaU and shown through FiderDeltaUPrp.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.FiderDeltaU)]
        public double FiderDeltaU { get; set; }

        [PropertyOrder(202)]
        [Property(Text = WireCommonLocalizationDictionary.FiderDeltaU, Category = WireCommonLocalizationDictionary.CategoryElResult, ReadOnly = true)]
        public string FiderDeltaUPrp => DoubleParser.ToString(Math.Round(FiderDeltaU, 2), null) + " %";

        /// <summary>
        /// Derived on each read and not held in a field. For example, an upper drop of 1.5 and a
        /// feeder drop of 2.25 give 3.75.
        /// </summary>
        [ElShellReportField(Text = WireCommonLocalizationDictionary.DeltaU)]
        public double DeltaU => UpperDeltaU + FiderDeltaU;

        [PropertyOrder(203)]
        [Property(Text = WireCommonLocalizationDictionary.DeltaU, Category = WireCommonLocalizationDictionary.CategoryElResult, ReadOnly = true)]
        public string DeltaUPrp => DoubleParser.ToString(Math.Round(DeltaU, 2), null) + " %";

        /// <summary>
        /// The grid edits this parameter object directly, and the plain Pinst property reads and
        /// writes through it, so both views share one stored value.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.PInst, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PInst)]
        [UgoProperty]
        public DesignParameter PinstDp
        {
            get => _pinst;
            set
            {
                // The assigned parameter object itself is changed to two-decimal rounding before
                // it is kept, so the caller's instance is changed too.
                value.ValueRound = 2;
                _pinst = value;
            }
        }

        /// <summary>
        /// Order 101 keeps calculated power directly after installed power in the design input
        /// category.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = WireCommonLocalizationDictionary.PCalc, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PCalc)]
        [UgoProperty]
        public DesignParameter PcalcDp
        {
            get => _pcalc;
            set
            {
                value.ValueRound = 2;
                _pcalc = value;
            }
        }


        /// <summary>
        /// Calculated current is also the lower bound that the IstartDp getter applies to the start
        /// current.
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.ICalc, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.ICalc)]
        [UgoProperty]
        public DesignParameter IcalcDp
        {
            get => _icalc;
            set
            {
                value.ValueRound = 2;
                _icalc = value;
            }
        }

        /// <summary>
        /// Order 104 puts the power factor after IstartDp (103), even though it is declared before
        /// it.
        /// </summary>
        [PropertyOrder(104)]
        [Property(Text = WireCommonLocalizationDictionary.CosPhi, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.CosPhi)]
        [UgoProperty]
        public DesignParameter CosPhiDp
        {
            get => _cosPhi;
            set
            {
                value.ValueRound = 2;
                _cosPhi = value;
            }
        }

        /// <summary>
        /// The getter below reads _icalc, so a change to the calculated current can raise the start
        /// current the next time this property is read.
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = WireCommonLocalizationDictionary.IStart, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.IStart)]
        [UgoProperty]
        public DesignParameter IstartDp
        {
            get
            {
                // The reading clamps the stored start current up to the calculated current and
                // writes that back, so reading this property can change stored state. Example:
                // design 5 with calculated 8 becomes design 8.
                if (_istart.DesignValue < _icalc.Value)
                    _istart.DesignValue = _icalc.Value;
                return _istart;
            }
            set
            {
                value.ValueRound = 2;
                _istart = value;
            }
        }

        /// <summary>
        /// Stored as a plain double with no rounding. The grid shows it only through
        /// PhaseDisbalancePrp.
        /// </summary>
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PhaseDisbalance)]
        [UgoProperty]
        public double PhaseDisbalance { get; set; }

        /// <summary>
        /// Shares order 104 with CosPhiDp, so the grid order between those two is not set by this
        /// value.
        /// </summary>
        [PropertyOrder(104)]
        [Property(Text = WireCommonLocalizationDictionary.PhaseDisbalance, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams, ReadOnly = true)]
        public string PhaseDisbalancePrp => DoubleParser.ToString(Math.Round(PhaseDisbalance, 2), null) + " %";

        /// <summary>
        /// Orders 105 to 107 keep the three phase parameters together after the power factor and
        /// phase imbalance.
        /// </summary>
        [PropertyOrder(105)]
        [Property(Text = WireCommonLocalizationDictionary.SA, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SA)]
        [UgoProperty]
        public DesignParameter SaDp
        {
            get => _sa;
            set
            {
                value.ValueRound = 2;
                _sa = value;
            }
        }

        [PropertyOrder(106)]
        [Property(Text = WireCommonLocalizationDictionary.SB, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SB)]
        [UgoProperty]
        public DesignParameter SbDp
        {
            get => _sb;
            set
            {
                value.ValueRound = 2;
                _sb = value;
            }
        }

        [PropertyOrder(107)]
        [Property(Text = WireCommonLocalizationDictionary.SC, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SC)]
        [UgoProperty]
        public DesignParameter ScDp
        {
            get => _sc;
            set
            {
                value.ValueRound = 2;
                _sc = value;
            }
        }

        /// <summary>
        /// Shown only when the HasMinLoadSection filter allows it.
        /// </summary>
        [PropertyOrder(108)]
        [DynamicPropertyFilter(typeof(HasMinLoadSection))]
        [Property(Text = WireCommonLocalizationDictionary.SectionDisbalance, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams, ReadOnly = true)]
        public string SectionDisbalance { get; set; }

        /// <summary>
        /// Uses the same filter type as SectionDisbalance. The caption shown is supplied by
        /// MinLoadSectionText rather than only by the fixed text.
        /// </summary>
        [PropertyOrder(109)]
        [DynamicPropertyFilter(typeof(HasMinLoadSection))]
        [DynamicPropertyText(typeof(MinLoadSectionText))]
        [Property(Text = WireCommonLocalizationDictionary.MinLoadSection, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams, ReadOnly = true)]
        public string MinLoadSection { get; set; }

        /// <summary>
        /// Carries no grid, report or UgoProperty attribute, so it is a plain companion value next
        /// to MinLoadSection.
        /// </summary>
        public string MinLoadSectionNumber { get; set; }

        /// <summary>
        /// Carries the MinLoadSection caption; the heading actually shown comes from
        /// MaxLoadSectionText.
        /// </summary>
        [PropertyOrder(110)]
        [DynamicPropertyFilter(typeof(HasMaxLoadSection))]
        [DynamicPropertyText(typeof(MaxLoadSectionText))]
        [Property(Text = WireCommonLocalizationDictionary.MinLoadSection, Category = WireCommonLocalizationDictionary.CategoryDesignInputParams, ReadOnly = true)]
        public string MaxLoadSection { get; set; }

        /// <summary>
        /// Like MinLoadSectionNumber, it has no grid, report or UgoProperty attribute.
        /// </summary>
        public string MaxLoadSectionNumber { get; set; }

        #region IPwCalcResult

        /// <summary>
        /// A new result starts as a distribution network until something assigns false.
        /// </summary>
        [UgoProperty]
        public bool IsDistributionNet { get; set; } = true;

        /// <summary>
        /// Initialized to a fresh result, so a new instance never returns null here unless null is
        /// assigned later.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(300)]
        [Property(Text = WireCommonLocalizationDictionary.CategoryShortCircuit, Category = WireCommonLocalizationDictionary.CategoryShortCircuit)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.CategoryShortCircuit)]
        public ScsElKzResult KzResult { get; set; } = new ScsElKzResult();

        /// <summary>
        /// Goes through PinstDp, so a parameter object assigned through the grid is also the one
        /// this property reads.
        /// </summary>
        public double Pinst
        {
            get => PinstDp.Value;
            // Writes go to DesignValue while reads return Value, so a value read back need not
            // equal the one written. The same holds for the other plain properties below.
            set => PinstDp.DesignValue = value;
        }

        public double Pcalc
        {
            get => PcalcDp.Value;
            set => PcalcDp.DesignValue = value;
        }

        /// <summary>
        /// Writing here changes the bound that the IstartDp getter enforces on the start current.
        /// </summary>
        public double Icalc
        {
            get => IcalcDp.Value;
            set => IcalcDp.DesignValue = value;
        }

        /// <summary>
        /// Коэффициент мощности
        /// </summary>
        public double CosPhi
        {
            // Out-of-range values fall back to 1: zero, negatives and anything above 1. For
            // example, 0 or 1.3 both read as 1, while 0.85 stays 0.85.
            get
            {
                // Read once into a local, so both range checks and the return use the same value.
                double a = CosPhiDp.Value;
                if (a <= 0)
                    return 1;
                if (a > 1)
                    return 1;
                // NaN fails both comparisons and is returned unchanged.
                return a;
            }
            // The setter does no range check; the fallback to 1 applies only when CosPhi is read.
            set => CosPhiDp.DesignValue = value;
        }

        /// <summary>
        /// Reading goes through the IstartDp getter, so every read of Istart can also raise the
        /// stored start current to the calculated current.
        /// </summary>
        public double Istart
        {
            get => IstartDp.Value;
            // The IstartDp getter runs first and may clamp, then the assignment overwrites
            // DesignValue. Writing 5 while the calculated value is 8 therefore leaves design 5
            // until the next read through IstartDp raises it to 8.
            set => IstartDp.DesignValue = value;
        }

        public double Sa
        {
            get => SaDp.Value;
            set => SaDp.DesignValue = value;
        }

        public double Sb
        {
            get => SbDp.Value;
            set => SbDp.DesignValue = value;
        }

        public double Sc
        {
            get => ScDp.Value;
            set => ScDp.DesignValue = value;
        }

        /// <summary>
        /// Output value with no rounding of its own. The grid and reports see it through
        /// PinstNormalPrp.
        /// </summary>
        [UgoProperty]
        public double PinstNormal { get; set; }

        /// <summary>
        /// Unlike the input-side display members, the output ones return a rounded double rather
        /// than formatted text with a unit.
        /// </summary>
        [PropertyOrder(400)]
        [Property(Text = WireCommonLocalizationDictionary.PInst, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PInstNormal)]
        public double PinstNormalPrp => Math.Round(PinstNormal, 2);

        [UgoProperty]
        public double PcalcNormal { get; set; }

        [PropertyOrder(401)]
        [Property(Text = WireCommonLocalizationDictionary.PCalc, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PCalcNormal)]
        public double PcalcNormalPrp => Math.Round(PcalcNormal, 2);

        [UgoProperty]
        public double IcalcNormal { get; set; }

        [PropertyOrder(402)]
        [Property(Text = WireCommonLocalizationDictionary.ICalc, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.ICalcNormal)]
        public double ICalcNormalPrp => Math.Round(IcalcNormal, 2);

        [UgoProperty]
        public double CosPhiNormal { get; set; }

        [PropertyOrder(403)]
        [Property(Text = WireCommonLocalizationDictionary.CosPhi, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.CosPhiNormal)]
        public double CosPhiNormalPrp => Math.Round(CosPhiNormal, 2);

        /// <summary>
        /// Raw stored value; readers get it clamped through IstartNormal.
        /// </summary>
        private double _istartNormal;

        /// <summary>
        /// The setter keeps the raw value. Setting 5 with IcalcNormal at 8 reads back 8; if
        /// IcalcNormal later drops to 4, it reads 5 again.
        /// </summary>
        [UgoProperty]
        public double IstartNormal
        {
            get
            {
                // A start current below the calculated normal current is reported as the
                // calculated one. The stored field itself stays unchanged.
                if (_istartNormal < IcalcNormal)
                    return IcalcNormal;
                return _istartNormal;
            }
            set => _istartNormal = value;
        }

        /// <summary>
        /// Rounds the clamped value from IstartNormal, not the raw field.
        /// </summary>
        [PropertyOrder(404)]
        [Property(Text = WireCommonLocalizationDictionary.IStart, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.IStartNormal)]
        public double IstartNormalPrp => Math.Round(IstartNormal, 2);

        /// <summary>
        /// SaNormal, SbNormal and ScNormal are stored unrounded and shown through their own Prp
        /// members.
        /// </summary>
        [UgoProperty]
        public double SaNormal { get; set; }

        [PropertyOrder(405)]
        [Property(Text = WireCommonLocalizationDictionary.SA, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SANormal)]
        public double SaNormalPrp => Math.Round(SaNormal, 2);

        [UgoProperty]
        public double SbNormal { get; set; }

        [PropertyOrder(406)]
        [Property(Text = WireCommonLocalizationDictionary.SB, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SBNormal)]
        public double SbNormalPrp => Math.Round(SbNormal, 2);

        [UgoProperty]
        public double ScNormal { get; set; }

        [PropertyOrder(407)]
        [Property(Text = WireCommonLocalizationDictionary.SC, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.SCNormal)]
        public double ScNormalPrp => Math.Round(ScNormal, 2);

        /// <summary>
        /// The output counterpart of PhaseDisbalance, shown as a rounded number without the percent
        /// sign.
        /// </summary>
        [UgoProperty]
        public double PhaseDisbalanceNormal { get; set; }

        [PropertyOrder(408)]
        [Property(Text = WireCommonLocalizationDictionary.PhaseDisbalance, Category = WireCommonLocalizationDictionary.CategoryDesignOutputParams, ReadOnly = true)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.PhaseDisbalanceNormal)]
        public double PhaseDisbalanceNormalPrp => Math.Round(PhaseDisbalanceNormal, 2);

        #endregion

        /// <summary>
        /// Every instance returns the same localized caption, with none of its values in it.
        /// </summary>
        public override string ToString()
        {
            // Shown as the node caption in property grids.
            return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CalcResult);
        }
    }
}
