/*
 * Models a feeder record whose display name and pole count are worked out from the devices its
 * filling mode selects. FiderFilling drives the Is* flags, and a device slot counts as active only
 * when its flag is true and its reference is non-null. DbName joins a FiderType prefix, a
 * pole-count label and ContentName, which lists the short names of active devices. PoleCount takes
 * the phase count of the first active device in a fixed priority order and falls back to a stored
 * value. Device setters push their phase count back into PoleCount.
 */
using System.Text;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.ReportGenerator;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// Описывает объект <Фидер> типа <see cref="IDbElFider" />.
/// </summary>
[DataType(
    Name = "ElFider",
    Description = ElsLocalizationDictionary.Фидер,
    Text = ElsLocalizationDictionary.Фидер,
    Visible = false,
    IsObsolete = true
)]
public sealed class DbElFider : DbObject, INotSpecExtraEquipment, IDbElFider
{
    /// <summary>
    /// Пустой объект.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    #region . Наименование фидера .

    /// <inheritdoc />
    [PropertyOrder(100)]
    [DataFieldPrimitive(
        Name = "Name",
        Description = ElsLocalizationDictionary.ИмяФидера,
        Text = PlatformLocalizationDictionary.ИмяФидера,
        Category = ElsLocalizationDictionary.СвойстваФидера,
        Main = true,
        DefaultValue = ElsLocalizationDictionary.Фидер,
        ReadOnly = true
    )]
    public override string DbName
    {
        // Builds the name in three parts: a six-character type prefix, a localized pole label and
        // ContentName. For example, OUTPUT_FIDER with THREE gives "[OUT: " plus the localized
        // three-phase label plus the device names. A FiderType or PoleCount value outside the
        // listed cases adds nothing for that part.
        get
        {
            var nameTypeWire = new StringBuilder();
            switch (FiderType)
            {
                case DbFider.FiderTypeEnum.INPUT_FIDER:
                    nameTypeWire.Append("[ IN: ");
                    break;
                case DbFider.FiderTypeEnum.OUTPUT_FIDER:
                    nameTypeWire.Append("[OUT: ");
                    break;
                case DbFider.FiderTypeEnum.SECTION_FIDER:
                    nameTypeWire.Append("[SEC: ");
                    break;
            }

            switch (PoleCount)
            {
                case DbFider.PhaseCountEnum.ONE:
                    nameTypeWire.Append(ElsLocalizationDictionary._1Ф_.GetLocalizedString());
                    break;
                case DbFider.PhaseCountEnum.THREE:
                    nameTypeWire.Append(ElsLocalizationDictionary._3Ф_.GetLocalizedString());
                    break;
            }

            // Adding the StringBuilder to a string calls its ToString, so the prefix text comes
            // before ContentName.
            return nameTypeWire + ContentName;
        }
        // The assigned value is dropped, so the name is always recomputed from the current state,
        // matching ReadOnly on the attribute.
        set
        {/*read-only*/}
    }

    #endregion

    /// <summary>
    /// Walks the slots in a fixed order: automat, knife switch, fuse, starter, RCD, frequency
    /// transformer. A slot adds something only when it is active. A device with no short name adds
    /// a localized abbreviation instead. For example, KNIFE_FUSE with both devices set gives
    /// "&lt;knife name&gt; + &lt;fuse name&gt;".
    /// </summary>
    private string ContentName
    {
        get
        {
            var name = new StringBuilder(string.Empty);
            // A device that is assigned but not selected by FiderFilling is skipped, so switching
            // the filling mode changes the name without clearing the references.
            if (_safeAutomat is not null && IsSafeAutomat)
            {
                var nameAuto = _safeAutomat.GetShortName();
                name.Append(!string.IsNullOrEmpty(nameAuto)
                    ? nameAuto
                    : ElsLocalizationDictionary.Авт_.GetLocalizedString());
            }

            if (_knifeSwitch is not null && IsKnifeSwitch)
            {
                // The separator goes in only after something was appended, so the name never
                // starts with " + ".
                if (name.ToString() != string.Empty) name.Append(" + ");
                var nameKnifeSwitch = _knifeSwitch.GetShortName();
                name.Append(!string.IsNullOrEmpty(nameKnifeSwitch)
                    ? nameKnifeSwitch
                    : ElsLocalizationDictionary.Руб_к.GetLocalizedString());
            }


            if (_safeFuse is not null && IsSafeFuse)
            {
                if (name.ToString() != string.Empty) name.Append(" + ");
                var nameSafeFuze = _safeFuse.GetShortName();
                name.Append(!string.IsNullOrEmpty(nameSafeFuze)
                    ? nameSafeFuze
                    : ElsLocalizationDictionary.Пред_.GetLocalizedString());
            }

            if (_starter is not null && IsStarter)
            {
                if (name.ToString() != string.Empty) name.Append(" + ");
                var nameStarter = _starter.GetShortName();
                name.Append(!string.IsNullOrEmpty(nameStarter)
                    ? nameStarter
                    : ElsLocalizationDictionary.Пуск_.GetLocalizedString());
            }

            if (_uzo is not null && IsUzo)
            {
                if (name.ToString() != string.Empty) name.Append(" + ");
                var nameUzo = _uzo.GetShortName();
                if (!string.IsNullOrEmpty(nameUzo))
                    name.Append(nameUzo);
                else
                    name.Append(ElsLocalizationDictionary.Uzo.GetLocalizedString());
            }

            if (_frequenceTransformer is not null && IsFrequenceTransformer)
            {
                if (name.ToString() != string.Empty) name.Append(" + ");
                var nameFrequenceTransformer = _frequenceTransformer.GetShortName();
                name.Append(!string.IsNullOrEmpty(nameFrequenceTransformer)
                    ? nameFrequenceTransformer
                    : ElsLocalizationDictionary.Част_Преоб_.GetLocalizedString());
            }

            // No active device, either because the mode selects none or because every selected
            // slot is null, gives the localized "without equipment" text.
            if (string.IsNullOrEmpty(name.ToString()))
                return ElsLocalizationDictionary.WithoutEquipment
                    .GetLocalizedString();

            return name.ToString();
        }
    }

    #region . PoleCount .

    /// <summary>
    /// Used only when no active device supplies a phase count; THREE is the starting value.
    /// </summary>
    private DbFider.PhaseCountEnum _phaseCount = DbFider.PhaseCountEnum.THREE;

    /// <inheritdoc />
    [PropertyOrder(190)]
    [DataFieldPrimitive(Name = "PoleCount",
        Text = WireCommonLocalizationDictionary.ПолюсностьФидера, Category = ElsLocalizationDictionary.СвойстваФидера,
        DefaultValue = DbFider.PhaseCountEnum.THREE)]
    public DbFider.PhaseCountEnum PoleCount
    {
        get
        {
            // An active device always overrides the stored value, so a later change of
            // FiderFilling changes the result of this getter too.
            if (IsDefinedByAprs(out var phaseCount)) return phaseCount;

            return _phaseCount;
        }
        set
        {
            // Stores the value first, then overwrites it with an active device's phase count.
            // Assigning a count that contradicts an active device is replaced without notice.
            _phaseCount = value;
            if (IsDefinedByAprs(out var phaseCountAprs)) _phaseCount = phaseCountAprs;
        }
    }

    /// <summary>
    /// Checks the slots in the order automat, knife switch, starter, RCD, frequency transformer and
    /// returns the first active one's phase count. The fuse is not consulted. For example, in
    /// AUTOMAT_STARTER with both devices set, the automat's count wins. When the method returns
    /// false, the out value is THREE and callers ignore it.
    /// </summary>
    private bool IsDefinedByAprs(out DbFider.PhaseCountEnum phaseCount)
    {
        phaseCount = DbFider.PhaseCountEnum.THREE;

        if (IsSafeAutomat && _safeAutomat is not null)
        {
            phaseCount = _safeAutomat.PhaseCount;
            return true;
        }

        if (IsKnifeSwitch && _knifeSwitch is not null)
        {
            phaseCount = _knifeSwitch.PhaseCount;
            return true;
        }

        if (IsStarter && _starter is not null)
        {
            phaseCount = _starter.PhaseCount;
            return true;
        }

        if (IsUzo && _uzo is not null)
        {
            phaseCount = _uzo.PhaseCount;
            return true;
        }

        if (IsFrequenceTransformer && _frequenceTransformer is not null)
        {
            phaseCount = _frequenceTransformer.PhaseCount;
            return true;
        }

        return false;
    }

    #endregion

    #region . SafeAutomat .

    /// <summary>
    /// Automatic breaker slot. It is active in the modes listed in IsSafeAutomat.
    /// </summary>
    private DbElAutomat _safeAutomat;

    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsSafeAutomat))]
    [PropertyOrder(202)]
    [DataFieldParent(
        Name = "SafeAutomat",
        Text = ElsLocalizationDictionary.Automat,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElAutomat SafeAutomat
    {
        get => _safeAutomat;
        set
        {
            _safeAutomat = value;
            // Goes through the PoleCount setter, which re-resolves by priority. The stored count
            // therefore ends up as the highest-priority active device's count, which need not be
            // this one's.
            if (_safeAutomat is not null && IsSafeAutomat) PoleCount = _safeAutomat.PhaseCount;
        }
    }

    /// <summary>
    /// Both BREAK_KNIFE_* modes are also true in IsKnifeSwitch, so those modes have two active
    /// slots. The automat takes priority for the pole count and comes first in the name.
    /// </summary>
    [DataFieldPrimitive(Name = "IsSafeAutomat", Text = ElsLocalizationDictionary.FiderFilling, Visible = false,
        ReadOnly = true)]
    public bool IsSafeAutomat => FiderFilling switch
    {
        ElFiderFillingEnum.AUTOMAT_STARTER => true,
        ElFiderFillingEnum.AUTOMAT_UZO => true,
        ElFiderFillingEnum.AUTOMAT => true,
        ElFiderFillingEnum.BREAK_KNIFE_AVOMETER => true,
        ElFiderFillingEnum.BREAK_KNIFE_TRANSFORMATOR => true,
        _ => false
    };

    #endregion

    #region . SafeFuse .

    /// <summary>
    /// Fuse slot. It only affects ContentName and never the pole count.
    /// </summary>
    private DbElSafeDevice _safeFuse;

    [PropertyOrder(204)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsSafeFuse))]
    [DataFieldParent(
        Name = "SafeFuse",
        Text = ElsLocalizationDictionary.SafeFuse,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElSafeDevice SafeFuse
    {
        get => _safeFuse;
        // Unlike the other device setters, this one does not sync PoleCount, which matches
        // IsDefinedByAprs skipping the fuse.
        set => _safeFuse = value;
    }

    /// <summary>
    /// KNIFE_FUSE also makes IsKnifeSwitch true, so the knife switch supplies the pole count in
    /// that mode.
    /// </summary>
    [DataFieldPrimitive(Name = "IsSafeFuse", Text = ElsLocalizationDictionary.FiderFilling, Visible = false,
        ReadOnly = true)]
    public bool IsSafeFuse => FiderFilling switch
    {
        ElFiderFillingEnum.FUSE => true,
        ElFiderFillingEnum.KNIFE_FUSE => true,
        _ => false
    };

    #endregion

    #region . KnifeSwitch .

    /// <summary>
    /// Knife switch slot. In the pole-count priority it comes after the automat and before the
    /// starter.
    /// </summary>
    private DbElKnifeSwitch _knifeSwitch;

    [PropertyOrder(203)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsKnifeSwitch))]
    [DataFieldParent(
        Name = "KnifeSwitch",
        Text = ElsLocalizationDictionary.KnifeSwitch,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElKnifeSwitch KnifeSwitch
    {
        get => _knifeSwitch;
        set
        {
            _knifeSwitch = value;
            // In KNIFE_STARTER or KNIFE_UZO, this count also wins over the starter or RCD when
            // both are set.
            if (_knifeSwitch is not null && IsKnifeSwitch) PoleCount = _knifeSwitch.PhaseCount;
        }
    }

    /// <summary>
    /// Active in six modes. Three of them share the slot with a fuse, a starter or an RCD, and two
    /// share it with the automat.
    /// </summary>
    [DataFieldPrimitive(Name = "IsKnifeSwitch", Text = ElsLocalizationDictionary.FiderFilling, Visible = false,
        ReadOnly = true)]
    public bool IsKnifeSwitch => FiderFilling switch
    {
        ElFiderFillingEnum.KNIFE_FUSE => true,
        ElFiderFillingEnum.BREAK_KNIFE_AVOMETER => true,
        ElFiderFillingEnum.BREAK_KNIFE_TRANSFORMATOR => true,
        ElFiderFillingEnum.KNIFE => true,
        ElFiderFillingEnum.KNIFE_STARTER => true,
        ElFiderFillingEnum.KNIFE_UZO => true,
        _ => false
    };

    #endregion

    #region . ProtectionAuto .

    /// <summary>
    /// Starter slot. In the pole-count priority it comes after the automat and knife switch but
    /// before the RCD.
    /// </summary>
    private DbElStarter _starter;

    [PropertyOrder(204)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsStarter))]
    [DataFieldParent(
        Name = "Starter",
        Text = ElsLocalizationDictionary.Starter,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElStarter Starter
    {
        get
        {
            return _starter;
        }
        set
        {
            _starter = value;
            // A starter's count sticks only when no automat or knife switch is active. In
            // AUTOMAT_STARTER the PoleCount setter replaces it with the automat's count.
            if (_starter is not null && IsStarter) PoleCount = _starter.PhaseCount;
        }
    }

    /// <summary>
    /// STARTER alone makes the starter the only active slot, so its count is used directly.
    /// </summary>
    [DataFieldPrimitive(Name = "IsStarter", Text = ElsLocalizationDictionary.FiderFilling, Visible = false,
        ReadOnly = true)]
    public bool IsStarter => FiderFilling switch
    {
        ElFiderFillingEnum.AUTOMAT_STARTER => true,
        ElFiderFillingEnum.KNIFE_STARTER => true,
        ElFiderFillingEnum.STARTER => true,
        _ => false
    };

    #endregion

    #region . Uzo .

    /// <summary>
    /// RCD slot. It is fourth in the pole-count priority and fifth in the name.
    /// </summary>
    private DbElUzo _uzo;

    [PropertyOrder(205)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbElFiderUzo))]
    [DataFieldParent(
        Name = "Uzo",
        Text = ElsLocalizationDictionary.Uzo,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElUzo Uzo
    {
        get => _uzo;
        set
        {
            _uzo = value;
            // In AUTOMAT_UZO or KNIFE_UZO, the automat's or knife switch's count replaces this
            // value inside the PoleCount setter.
            if (_uzo is not null && IsUzo) PoleCount = _uzo.PhaseCount;
        }
    }

    /// <summary>
    /// UZO alone leaves only this slot active.
    /// </summary>
    [DataFieldPrimitive(Name = "IsUzo", Text = ElsLocalizationDictionary.FiderFilling, Visible = false, ReadOnly = true)]
    public bool IsUzo => FiderFilling switch
    {
        ElFiderFillingEnum.AUTOMAT_UZO => true,
        ElFiderFillingEnum.KNIFE_UZO => true,
        ElFiderFillingEnum.UZO => true,
        _ => false
    };

    /// <summary>
    /// Frequency transformer slot. It is last both in the pole-count priority and in the name.
    /// </summary>
    private DbElFrequenceTransformer _frequenceTransformer;

    [PropertyOrder(206)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsFrequenceTransformer))]
    [DataFieldParent(
        Name = "FrequenceTransformer",
        Text = ElsLocalizationDictionary.FreqTransformer,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public DbElFrequenceTransformer FrequenceTransformer
    {
        get => _frequenceTransformer;
        set
        {
            _frequenceTransformer = value;
            // This count is always kept when set, because FREQUENCY_TRANSFORMER activates no other
            // slot.
            if (_frequenceTransformer is not null && IsFrequenceTransformer)
                PoleCount = _frequenceTransformer.PhaseCount;
        }
    }

    /// <summary>
    /// The only mode that makes this flag true is FREQUENCY_TRANSFORMER.
    /// </summary>
    [DataFieldPrimitive(Name = "IsFrequenceTransformer", Text = ElsLocalizationDictionary.FiderFilling, Visible = false,
        ReadOnly = true)]
    public bool IsFrequenceTransformer => FiderFilling switch
    {
        ElFiderFillingEnum.FREQUENCY_TRANSFORMER => true,
        _ => false
    };

    #endregion

    #region . FiderFilling .

    /// <inheritdoc />
    [PropertyOrder(200)]
    [DataFieldPrimitive(
        Name = "FiderFillingEnum",
        Text = ElsLocalizationDictionary.FiderFilling,
        Category = ElsLocalizationDictionary.FiderFilling
    )]
    public ElFiderFillingEnum FiderFilling { get; set; }

    #endregion

    #region . FiderType .

    /// <inheritdoc />
    [PropertyOrder(110)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.ФидерВход,
        Category = ElsLocalizationDictionary.СвойстваФидера,
        DefaultValue = DbFider.FiderTypeEnum.OUTPUT_FIDER
    )]
    public DbFider.FiderTypeEnum FiderType { get; set; } = DbFider.FiderTypeEnum.OUTPUT_FIDER;

    #endregion

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // Stores the reference in a static property, so it is shared by every instance and the
        // last call replaces any earlier value.
        EmptyObjRef = emptyObject;
    }
}
