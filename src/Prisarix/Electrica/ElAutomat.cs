/*
 * Models an automat gadget in a fider by wrapping a DbElAutomat record, reached through DbRef, and
 * exposing its settings as editable properties whose allowed values come from scale strings on
 * that record. Each numeric setting keeps a private backing field, and its getter reparses the
 * matching scale through StringToDoubleParser; when that scale has exactly one entry, the getter
 * overwrites the field with that entry. Setters accept only positive values, and most of them
 * raise a RectTitle change notice. CopyFromDb loads the settings from a DbElAutomatGadget before
 * calling the base. InstParams and FiderGadgetCharacteristics build text labels from the active
 * settings, gated by the record's guard flags and current-choice enums.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.DbObjects;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;

namespace Prisarix.Electrica;

[Serializable]
[DbMapType(typeof(DbElAutomat))]
[SpecTable(Text = ElsLocalizationDictionary.Name10080, Category = ElsLocalizationDictionary.NameSpecCategory1073)]
[SpecTableSb(Text = ElsLocalizationDictionary.Name10080, Category = ElsLocalizationDictionary.NameSpecCategory1073)]
[UgoType(3061, Text = ElsLocalizationDictionary.Name10037, Version = Version)]
public sealed class ElAutomat : ElFiderGadget, IElAutomat, IElAutomatVisibilityProvider, IGuardAndCurrentChoiceProvider
{
    /// <summary>
    /// Passed as the Version of the UgoType attribute on the class.
    /// </summary>
    public const int Version = 11;
    #region автомат

    /// <summary>
    /// Null when DbRef is not a DbElAutomat, so most members below test Db for null or use a
    /// property pattern before reading it.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Name6615)]
    public DbElAutomat Db => DbRef as DbElAutomat;

    IDbElAutomat IElAutomat.Db => Db;

    protected override IDbObject EmptyDbRef() => DbElAutomat.EmptyObjRef;

    /// <summary>
    /// Returns -1 as a sentinel when there is no Fider, and InstParams checks for exactly that
    /// value to leave the current out. With a Fider, the record's NominalCur is used unless the
    /// Fider has a safe element, in which case the Fider's InstCurrent is taken.
    /// </summary>
    private double Iinst
    {
        get 
        { 
            if (Fider == null) return -1;
            return !Fider.HasSafeElement ? Db.NominalCur : Fider.InstCurrent; 
        }
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    private bool IsSingleDevice => Fider?.MainAcadNodeOwner is ElSingleBox;

    /// <summary>
    /// Builds a comma-separated label whose first part is the Iinst current, written with the
    /// localized Name12251 pattern and skipped for the -1 sentinel. The second part is chosen by
    /// Db.CurrentChoice, and any value outside the three cases adds nothing. Returns an empty
    /// string without a Fider.
    /// </summary>
    [SpecField(Text = ElsLocalizationDictionary.Name12250, Category = PlatformLocalizationDictionary.Name5015)]
    public string InstParams
    {
        get
        {
            if (Fider == null)
                return string.Empty;
            var resultStr = string.Empty;
            if (!Iinst.EqualsWithEpsilon(-1))
                resultStr += string.Format(ElsLocalizationDictionary.Name12251
                    .GetLocalizedString(), DoubleParser.ToString(Iinst));
            switch (Db.CurrentChoice)
            {
                case ElCurrentChoiseEnum.BY_MULTIPLICITY:
                    // A separator is added only when an earlier part exists, so the label never
                    // starts with a comma.
                    if (!string.IsNullOrEmpty(resultStr))
                        resultStr += ", ";
                    // Reads the coefficient from the Fider rather than this gadget's
                    // MultiplicityAutomatCoef; with a coefficient of 5 this appends "Im = 5*Ir".
                    resultStr += "Im = " + DoubleParser.ToString(Fider.MultiplicityAutomatCoef) + "*Ir";
                    break;
                case ElCurrentChoiseEnum.BY_CURRENT:
                    if (!string.IsNullOrEmpty(resultStr))
                        resultStr += ", ";
                    resultStr += string.Format(ElsLocalizationDictionary.Name12252
                        .GetLocalizedString(), DoubleParser.ToString(Fider.ReleaseCurrent));
                    break;
                case ElCurrentChoiseEnum.BY_CURVE:
                    if (!string.IsNullOrEmpty(resultStr))
                        resultStr += ", ";
                    resultStr += string.Format(ElsLocalizationDictionary.Name12253
                        .GetLocalizedString(), Db.AutomatCharReleaseType);
                    break;
            }
            return resultStr;
        }
    }

    /// <summary>
    /// The property pattern is also false when Db is null, which falls back to the plain automat
    /// image.
    /// </summary>
    public override Enum Image =>
        Db is {HasUzo: true}
            ? ElectricaImages.FiderDifAutomat
            : ElectricaImages.Automat;

    public override string ToString()
    {
        return Db.DbName;
    }

    public override string FiderGadgetCode
    {
        get
        {
            // The combined case is tested first, because otherwise the single-flag checks below
            // would return QFA or QFD for it. Only the plain code is localized; the other three
            // are fixed strings.
            if (IsUzoGuard && IsUzdpGuard)
                return "QFDA";
            if (IsUzdpGuard)
                return "QFA";
            return IsUzoGuard ? "QFD" : LocalizationManager.Localize(ElsAbbreviationLocalizationDictionary.QF);
        }
    }

    [PropertyOrder(101)]
    [Property(Text = ElsLocalizationDictionary.Name10046,
        Category = PlatformLocalizationDictionary.Name6617, ReadOnly = true)]
    public ElPoleCountEnum PoleCount => Db?.DbPoleCount ?? ElPoleCountEnum.ZeroOne;

    [DynamicPropertyFilter(typeof(AutomatIsKzGuard))]
    [PropertyOrder(193)]
    [Property(Text = ElsLocalizationDictionary.Name5024,
        Category = PlatformLocalizationDictionary.Name6617, ReadOnly = true)]
    public double UnlinkCurrent
    {
        get
        {
            if (Db == null)
                return 0;
            if (CurrentChoice == ElCurrentChoiseEnum.BY_MULTIPLICITY)
            {
                return Db.IsHeatGuard
                    ? InstCurrent*MultiplicityAutomatCoef
                    : Db.NominalCur*MultiplicityAutomatCoef;
            }
            if (CurrentChoice == ElCurrentChoiseEnum.BY_CURVE)
            {
                return Db.IsHeatGuard
                    ? InstCurrent*Db.AutomatReleaseMaxCoef
                    : Db.NominalCur*Db.AutomatReleaseMaxCoef;
            }
            return ReleaseCurrent;
        }
    }
    
    [UgoProperty]
    [PropertyOrder(101)]
    [Property(Text = ElsLocalizationDictionary.Name10040,
        Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(InstCurrentValuesProvider<DbElAutomat>))]
    [DynamicPropertyFilter(typeof(AutomatIsHeatGuard))]
    public double InstCurrent
    {
        get
        {
            // Reading can change _iInst: with a one-entry scale, the stored value is replaced by
            // that entry, so an earlier assignment is overwritten while the record offers only one
            // choice.
            _iInst = GetScaleValue(_iInst, InstCurrentValues);
            return _iInst;
        }
        set
        {
            // Zero and negative values are ignored silently and the previous value stays; the
            // RectTitle notice is raised only when a value is accepted.
            if (value > 0)
            {
                _iInst = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }
    
    /// <summary>
    /// Parsed again on every read from the record's CurrentScale string. The list is empty without
    /// a record, so GetScaleValue then returns the stored value.
    /// </summary>
    private List<double> InstCurrentValues => Db != null
        ? StringToDoubleParser.ConvertStringToDoubleList(Db.CurrentScale)
        : new List<double>();

    [Property(Visible = false)]
    public bool IsHeatGuard =>
        Db != null && Db.IsHeatGuard;
    
    /// <summary>
    /// Backing value for InstCurrent; it stays 0 until a positive value is set, copied in, or
    /// forced by a one-entry scale.
    /// </summary>
    private double _iInst;
    
    [UgoProperty]
    [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByMultiplicity))]
    [PropertyOrder(103)]
    [Property(Text = ElsLocalizationDictionary.Name10054,
         Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(MultiplicityAutomatCoefValuesProvider))]
    public double MultiplicityAutomatCoef
    {
        get
        {
            _multiplicityAutomatCoef =
                GetScaleValue(_multiplicityAutomatCoef, MultiplicityAutomatCoefValues);
            return _multiplicityAutomatCoef;
        }
        set
        {
            // Same rule as the other setters: only positive values are stored and announced
            // through RectTitle.
            if (value > 0)
            {
                _multiplicityAutomatCoef = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }
    
    private double _multiplicityAutomatCoef;
    private List<double> MultiplicityAutomatCoefValues =>
        Db == null
            ? new List<double>()
            : StringToDoubleParser.ConvertStringToDoubleList(Db.MultiplicityScale);

    /// <summary>
    /// Referenced by the TypeConverter attribute on MultiplicityAutomatCoef to supply the
    /// MultiplicityScale values for a given instance, or an empty list when the instance is null.
    /// </summary>
    private class MultiplicityAutomatCoefValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.MultiplicityAutomatCoefValues ??
                                                                        new List<double>();
    }
    
    [UgoProperty]
    [DynamicPropertyFilter(typeof(AutomatIsKzGuard))]
    [PropertyOrder(102)]
    [Property(Text = ElsLocalizationDictionary.Name10347,
        Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(UnlinkTimeValuesProvider))]
    public double UnlinkTime
    {
        get
        {
            // Uses the same one-entry override as the other settings, here with the
            // UnlinkTimeScale list.
            _unlinkTime = GetScaleValue(_unlinkTime, UnlinkTimeValues);
            return _unlinkTime;
        }
        set
        {
            // Unlike the other numeric setters, accepting a value here raises no RectTitle notice.
            if (value > 0)
            {
                _unlinkTime = value;
            }
        }
    }

    private double _unlinkTime;

    private List<double> UnlinkTimeValues => Db != null
        ? StringToDoubleParser.ConvertStringToDoubleList(Db.UnlinkTimeScale)
        : new List<double>();

    private class UnlinkTimeValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.UnlinkTimeValues ??
                                                                        new List<double>();
    }
    
    [Property(Visible = false)]
    public bool IsKzGuard => Db is {IsKzGuard: true};
    
    [Property(Visible = false)]
    public ElCurrentChoiseEnum CurrentChoice => Db?.CurrentChoice ?? ElCurrentChoiseEnum.BY_CURRENT;

    [UgoProperty]
    [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurrent))]
    [PropertyOrder(104)]
    [Property(Text = ElsLocalizationDictionary.Name10055,
        Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(ReleaseCurrentValuesProvider))]
    public double ReleaseCurrent
    {
        get
        {
            _releaseCurrent = GetScaleValue(_releaseCurrent, ReleaseCurrentValues);
            return _releaseCurrent;
        }
        set
        {
            if (value > 0)
            {
                _releaseCurrent = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }

    private double _releaseCurrent;
    private List<double> ReleaseCurrentValues => Db != null
        ? StringToDoubleParser.ConvertStringToDoubleList(Db.CurrentReleaseScale)
        : new List<double>();

    private class ReleaseCurrentValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.ReleaseCurrentValues ??
                                                                        new List<double>();
    }
    
    [PropertyOrder(106)]
    [DynamicPropertyFilter(typeof(IsKzGuardCurrentChoiceByCurve))]
    [Property(Text = ElsLocalizationDictionary.Name12259,
        Category = PlatformLocalizationDictionary.Name6617)]
    public string AutomatCharReleaseType => Db == null ? "-" : Db.AutomatCharReleaseType;
    
    [UgoProperty]
    [PropertyOrder(105)]
    [DynamicPropertyFilter(typeof(AutomatIsUzoGuard))]
    [Property(Text = ElsLocalizationDictionary.Name10056, Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(CurrentUzoValuesProvider))]
    public double CurrentUzo
    {
        get
        {
            _currentUzo = GetScaleValue(_currentUzo, CurrentUzoValues);
            return _currentUzo;
        }
        set
        {
            if (value > 0)
            {
                _currentUzo = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }

    private double _currentUzo;
    private List<double> CurrentUzoValues => Db != null
        ? StringToDoubleParser.ConvertStringToDoubleList(Db.CurrentScaleUzo)
        : new List<double>();

    private class CurrentUzoValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.CurrentUzoValues ??
                                                                        new List<double>();
    }
    
    [Property(Visible = false)]
    public bool IsUzoGuard => Db is {HasUzo: true};
    
    [Property(Visible = false)]
    public bool IsUzdpGuard => Db is {HasUzdp: true};
    
    [UgoProperty]
    [DynamicPropertyFilter(typeof(
        IsErGuardInstantCurrentChoiceByMultiplicity))]
    [PropertyOrder(106)]
    [Property(Text = ElsLocalizationDictionary.Name10057,
        Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(MultiplicityCoefInstantValuesProvider))]
    public double MultiplicityCoefInstant
    {
        get
        {
            _multiplicityCoefInstant =
                GetScaleValue(_multiplicityCoefInstant, MultiplicityCoefInstantValues);
            return _multiplicityCoefInstant;
        }
        set
        {
            if (value > 0)
            {
                _multiplicityCoefInstant = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }

    private double _multiplicityCoefInstant;
    private List<double> MultiplicityCoefInstantValues => Db == null
        ? new List<double>()
        : StringToDoubleParser.ConvertStringToDoubleList(Db.KzKiScale);

    private class MultiplicityCoefInstantValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.MultiplicityCoefInstantValues ??
                                                                        new List<double>();
    }
    
    [Property(Visible = false)]
    public ElInstantKzCurrentChoiseEnum InstantCurrentChoice =>
        Db?.InstantCurrentChoice ?? ElInstantKzCurrentChoiseEnum.BY_CURRENT;

    [Property(Visible = false)]
    public bool IsErGuard => Db != null && Db.IsElectronicR;
    
    [UgoProperty]
    [DynamicPropertyFilter(typeof(
        IsErGuardInstantCurrentChoiceByCurrent))]
    [PropertyOrder(107)]
    [Property(Text = ElsLocalizationDictionary.Name10059,
        Category = PlatformLocalizationDictionary.Name6617)]
    [TypeConverter(typeof(ReleaseCurrentInstantValuesProvider))]
    public double ReleaseCurrentInstant
    {
        get
        {
            _releaseCurrentInstant =
                GetScaleValue(_releaseCurrentInstant, ReleaseCurrentInstantValues);
            return _releaseCurrentInstant;
        }
        set
        {
            if (value > 0)
            {
                _releaseCurrentInstant = value;
                NotifyPropertyChanged(nameof(RectTitle));
            }
        }
    }
    
    private double _releaseCurrentInstant;
    private List<double> ReleaseCurrentInstantValues => Db != null
        ? StringToDoubleParser.ConvertStringToDoubleList(Db.KzIiScale)
        : new List<double>();

    private class ReleaseCurrentInstantValuesProvider : ValueListConverter<ElAutomat, double>
    {
        protected override List<double> GetValues(ElAutomat automat) => automat?.ReleaseCurrentInstantValues ??
                                                                        new List<double>();
    }
    
    /// <summary>
    /// Only a scale with exactly one entry overrides the stored value; an empty scale or one with
    /// several entries returns the stored value unchanged, even when that value is not on the
    /// scale. Example: scale [16] with stored 0 gives 16, while scale [10, 16, 25] with stored 0
    /// gives 0.
    /// </summary>
    private double GetScaleValue(double value, IList<double> values)
    {
        return values.Count == 1 ? values[0] : value;
    }

    /// <summary>
    /// Values pass through the property setters, so a zero or negative value in the gadget record
    /// is dropped and the current setting is kept. The base CopyFromDb runs afterwards whether or
    /// not the type check matched.
    /// </summary>
    public override void CopyFromDb(DbObjectProvider dbFiderGadget)
    {
        if (dbFiderGadget is DbElAutomatGadget dbElAutomatGadget)
        {
            InstCurrent = dbElAutomatGadget.InstCurrent;
            MultiplicityAutomatCoef = dbElAutomatGadget.MultiplicityAutomatCoef;
            ReleaseCurrent = dbElAutomatGadget.ReleaseCurrent;
            CurrentUzo = dbElAutomatGadget.CurrentUzo;
            MultiplicityCoefInstant = dbElAutomatGadget.MultiplicityCoefInstant;
            ReleaseCurrentInstant = dbElAutomatGadget.ReleaseCurrentInstant;
        }
        base.CopyFromDb(dbFiderGadget);
    }

    /// <summary>
    /// Concatenates one entry per active setting in a fixed order: the heat-guard current, then one
    /// Kz part chosen by CurrentChoice, the Uzo current, and one Er part chosen by
    /// InstantCurrentChoice. The inline parts end with three spaces as separators. Example: a heat
    /// guard with InstCurrent 16 and Kz by curve "C" gives the localized current text followed by
    /// "Tm=C   ". The result is empty when no flag holds.
    /// </summary>
    protected override string FiderGadgetCharacteristics
    {
        get
        {
            var s = string.Empty;
            if (IsHeatGuard)
            {
                s += string.Format(ElsLocalizationDictionary.Name10155
                    .GetLocalizedString(), DoubleParser.ToString(InstCurrent));
            }
            if (IsKzGuard && CurrentChoice == ElCurrentChoiseEnum.BY_MULTIPLICITY)
            {
                s += $"Km={DoubleParser.ToString(MultiplicityAutomatCoef)}   ";
            }
            if (IsKzGuard && CurrentChoice == ElCurrentChoiseEnum.BY_CURRENT)
            {
                s += string.Format(ElsLocalizationDictionary.Name10156
                    .GetLocalizedString(),    DoubleParser.ToString(ReleaseCurrent));
            }
            if (IsKzGuard && CurrentChoice == ElCurrentChoiseEnum.BY_CURVE)
            {
                s += $"Tm={AutomatCharReleaseType}   ";
            }
            if (IsUzoGuard)
            {
                s += string.Format(ElsLocalizationDictionary.Name10157
                    .GetLocalizedString(), DoubleParser.ToString(CurrentUzo));
            }
            // The instant enum uses ByKz for its multiplicity choice, and Ki is written only for
            // that value.
            if (IsErGuard && InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.ByKz)
            {
                s += $"Ki={DoubleParser.ToString(MultiplicityCoefInstant)}   ";
            }
            if (IsErGuard && InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.BY_CURRENT)
            {
                s += $"Ii={DoubleParser.ToString(ReleaseCurrentInstant)}   ";
            }
            return s;
        }
    }
    
    [PropertyOrder(200)]
    [Property(Text = PlatformLocalizationDictionary.Name5012,
        Category = PlatformLocalizationDictionary.Name402, ReadOnly = true)]
    [SpecField(Text = PlatformLocalizationDictionary.Name5012)]
    public override double SpecCount
    {
        get
        {
            if (Fider == null)
                return _specCount;
            if (FiderGadgetType != ElFiderGadgetType.Automat)
                return 1;
            return Db != null && Fider != null ? CalculateCountByPhaseCount(Db.DbPoleCount) : 1;
        }
        set => _specCount = value;
    }
    private double _specCount = 1;

    public ElAutomat(IAcadNet net) : base(net)
    {
        // SpecCount checks this type to choose the pole-based count for the automat.
        FiderGadgetType = ElFiderGadgetType.Automat;
    }

    #endregion
}
