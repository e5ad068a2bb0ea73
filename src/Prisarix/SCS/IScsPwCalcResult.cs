/*
 * Declares the power-calculation result contract for SCS objects, extending IPwCalcResult with
 * members whose behaviour here is carried only by attributes. Each displayed member gets a
 * PropertyOrder number and a Property attribute whose Text and Category come from
 * WireCommonLocalizationDictionary constants, grouping them into Input, VoltageLoss, KzResult and
 * NormalMode. ElShellReportField marks the members that feed the shell report, and UgoProperty
 * marks a further subset. Settable DesignParameter members hold the calculation inputs, while
 * members flagged ReadOnly = true expose derived values, including some strings that still declare
 * setters.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyBuilder.PropertyBuilder;
using static Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

public interface IScsPwCalcResult : IPwCalcResult
{
    #region Toogle Properties

    /// <summary>
    /// The DesignParameter inputs from here to ScDp each carry all four attributes, so each appears
    /// as an Input property, in the shell report and in the UgoProperty set.
    /// </summary>
    [PropertyOrder(101)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Pc, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Pc)]
    DesignParameter PcalcDp { get; set; }

    [PropertyOrder(102)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Ic, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Ic)]
    DesignParameter IcalcDp { get; set; }

    [PropertyOrder(103)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.IStart, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.IStart)]
    DesignParameter IstartDp { get; set; }

    /// <summary>
    /// Its order value 100 is the lowest in the Input group, below PcalcDp's 101, even though it is
    /// declared after IcalcDp.
    /// </summary>
    [PropertyOrder(100)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Pinst, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Pinst)]
    DesignParameter PinstDp { get; set; }

    [PropertyOrder(104)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.CosPhi, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.CosPhi)]
    DesignParameter CosPhiDp { get; set; }

    [PropertyOrder(105)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Sa, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Sa)]
    DesignParameter SaDp { get; set; }

    [PropertyOrder(106)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Sb, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Sb)]
    DesignParameter SbDp { get; set; }

    [PropertyOrder(107)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.Sc, Category = WireCommonLocalizationDictionary.Input)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.Sc)]
    DesignParameter ScDp { get; set; }

    /// <summary>
    /// Read-only in the Property attribute yet settable in code; its visibility depends on the
    /// HasMinLoadSection filter type.
    /// </summary>
    [PropertyOrder(108)]
    [Property(Text = WireCommonLocalizationDictionary.SectionDisbalance, Category = WireCommonLocalizationDictionary.Input, ReadOnly = true)]
    [DynamicPropertyFilter(typeof(HasMinLoadSection))]
    string SectionDisbalance { get; set; }

    /// <summary>
    /// The displayed label comes from the MinLoadSectionText dynamic text type, not only from the
    /// static Text value.
    /// </summary>
    [PropertyOrder(109)]
    [Property(Text = WireCommonLocalizationDictionary.MaxLoadSection, Category = WireCommonLocalizationDictionary.Input, ReadOnly = true)]
    [DynamicPropertyText(typeof(MinLoadSectionText))]
    [DynamicPropertyFilter(typeof(HasMinLoadSection))]
    string MaxLoadSection { get; set; }

    /// <summary>
    /// Has no attributes, so it is not ordered, labelled or reported the way MaxLoadSection is.
    /// </summary>
    string MaxLoadSectionNumber { get; set; }

    [PropertyOrder(110)]
    [Property(Text = WireCommonLocalizationDictionary.MaxLoadSection, Category = WireCommonLocalizationDictionary.Input, ReadOnly = true)]
    [DynamicPropertyText(typeof(MaxLoadSectionText))]
    [DynamicPropertyFilter(typeof(HasMaxLoadSection))]
    string MinLoadSection { get; set; }

    string MinLoadSectionNumber { get; set; }

    /// <summary>
    /// Shares order value 104 with CosPhiDp.
    /// </summary>
    [PropertyOrder(104)]
    [Property(Text = WireCommonLocalizationDictionary.PhaseDisbalance, Category = WireCommonLocalizationDictionary.Input, ReadOnly = true)]
    string PhaseDisbalancePrp { get; }

    [PropertyOrder(111)]
    [Property(Text = WireCommonLocalizationDictionary.LeakI, Category = WireCommonLocalizationDictionary.Input, ReadOnly = true)]
    string LeakIStr { get; }

    /// <summary>
    /// LeakI has only a getter and is reported, while the per-phase values below are settable and
    /// carry UgoProperty instead; how they relate is left to implementers.
    /// </summary>
    [ElShellReportField(Text = WireCommonLocalizationDictionary.LeakI)]
    double LeakI { get; }

    [UgoProperty]
    double LeakIa { get; set; }

    [UgoProperty]
    double LeakIb { get; set; }

    [UgoProperty]
    double LeakIc { get; set; }

    #endregion

    #region DeltaU

    [PropertyOrder(201)]
    [Property(Text = WireCommonLocalizationDictionary.UpperDeltaU, Category = WireCommonLocalizationDictionary.VoltageLoss, ReadOnly = true)]
    string UpperDeltaUPrp { get; }

    [PropertyOrder(202)]
    [Property(Text = WireCommonLocalizationDictionary.FiderDeltaU, Category = WireCommonLocalizationDictionary.VoltageLoss, ReadOnly = true)]
    string FiderDeltaUPrp { get; }

    [PropertyOrder(203)]
    [Property(Text = WireCommonLocalizationDictionary.DeltaU, Category = WireCommonLocalizationDictionary.VoltageLoss, ReadOnly = true)]
    string DeltaUPrp { get; }

    /// <summary>
    /// The only settable numeric member in the voltage-loss group; DeltaU and the string members
    /// beside it are getter-only.
    /// </summary>
    [UgoProperty]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.FiderDeltaU)]
    double FiderDeltaU { get; set; }

    /// <summary>
    /// DeltaU goes into the shell report, while DeltaUPrp is the read-only string shown under
    /// VoltageLoss.
    /// </summary>
    [ElShellReportField(Text = WireCommonLocalizationDictionary.DeltaU)]
    double DeltaU { get; }

    #endregion

    #region KzResult

    /// <summary>
    /// The sole member in the KzResult category, and the only one here typed ScsElKzResult.
    /// </summary>
    [PropertyOrder(300)]
    [UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.KzResult, Category = WireCommonLocalizationDictionary.KzResult)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.KzResult)]
    ScsElKzResult KzResult { get; set; }
    #endregion

    #region Normal Mode

    /// <summary>
    /// The normal-mode members reuse the input labels (Pinst, Pc, Ic and so on), told apart by the
    /// NormalMode category, while their report fields use separate Normal keys.
    /// </summary>
    [PropertyOrder(400)]
    [Property(Text = WireCommonLocalizationDictionary.Pinst, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.PinstNormal)]
    double PinstNormalPrp { get; }

    [PropertyOrder(401)]
    [Property(Text = WireCommonLocalizationDictionary.Pc, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.PcNormal)]
    double PcalcNormalPrp { get; }

    [PropertyOrder(402)]
    [Property(Text = WireCommonLocalizationDictionary.Ic, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.IcNormal)]
    double ICalcNormalPrp { get; }

    [PropertyOrder(403)]
    [Property(Text = WireCommonLocalizationDictionary.CosPhi, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.CosPhiNormal)]
    double CosPhiNormalPrp { get; }

    [PropertyOrder(404)]
    [Property(Text = WireCommonLocalizationDictionary.IStart, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.IStartNormal)]
    double IstartNormalPrp { get; }

    [PropertyOrder(405)]
    [Property(Text = WireCommonLocalizationDictionary.Sa, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.SaNormal)]
    double SaNormalPrp { get; }

    [PropertyOrder(406)]
    [Property(Text = WireCommonLocalizationDictionary.Sb, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.SbNormal)]
    double SbNormalPrp { get; }

    [PropertyOrder(407)]
    [Property(Text = WireCommonLocalizationDictionary.Sc, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.ScNormal)]
    double ScNormalPrp { get; }

    [PropertyOrder(408)]
    [Property(Text = WireCommonLocalizationDictionary.PhaseDisbalance, Category = WireCommonLocalizationDictionary.NormalMode, ReadOnly = true)]
    [ElShellReportField(Text = WireCommonLocalizationDictionary.PhaseDisbalanceNormal)]
    double PhaseDisbalanceNormalPrp { get; }

    #endregion

    /// <summary>
    /// Redeclared so ToString is part of the interface; every implementing class already satisfies
    /// it through the public ToString it inherits from object or overrides.
    /// </summary>
    string ToString();
}
