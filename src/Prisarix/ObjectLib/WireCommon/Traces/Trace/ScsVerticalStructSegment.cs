/*
 * Models a vertical trace segment that can own a canal object as a child, and otherwise relies on
 * its parent segment for the canal, the cables and regrooming. The parent is found lazily through
 * ParentObject and then cached. Canal-backed properties read and write through
 * GetSelfCanalOrCopyFromParent. While RecreateCanal is true, that method clones the parent's canal
 * into a new child, so even a property getter can attach a child object. Cable operations, Clear
 * and UpdateGrooming are forwarded to the parent. Grooming itself runs through a WireGroomer built
 * over this segment, and own volumes and spaces live in a WireSegmentsContainer. Setters for count
 * and restriction write to the canal and then ask the parent to regroom.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyReadOnly.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Traces.Trace.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Forms;

using Prisarix.Studio.Tree;
using Math = System.Math;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

/// <summary>
/// Вертикальный участок трассы СКС
/// </summary>
[Acad.UgoType(150, Name = "VerticalStructSegment", Version = 4, IsVisibleInUgoEditor = false)]
[PropertyGridMenuProvider(typeof(ScsVerticalStructSegmentMenuProvider))]
public sealed class ScsVerticalStructSegment :
    VerticalStructSegment,
    IScsWireTraceSegment,
    IAutoCanalCountProvider
{
    /// <summary>
    /// Cached parent segment, filled on the first ParentSegment read; nothing in this class clears
    /// it afterwards.
    /// </summary>
    private IScsWireTraceSegment _parentSegment;
    /// <summary>
    /// The groomer is built over this segment and stores the CableVolumeAttachment and GroomingItem
    /// exposed below.
    /// </summary>
    private readonly WireGroomer _groomer;

    /// <summary>
    /// Holds the segment's own canal volume and canal space lists, which SelfCanalVolumes and
    /// SelfCanalSpaces return directly.
    /// </summary>
    private readonly WireSegmentsContainer _wireSegmentsContainer;

    /// <summary>
    /// When false, GetSelfCanalOrCopyFromParent returns null instead of cloning the parent canal,
    /// so canal-backed getters fall back to their defaults and setters do nothing.
    /// </summary>
    public bool RecreateCanal { get; set; } = true;

    /// <summary>
    /// Returned by the text properties when there is no canal or the canal has no Db record.
    /// </summary>
    private const string DefaultStringValue = "-";

    /// <summary>
    /// Same value as Version in the UgoType attribute on the class.
    /// </summary>
    public const int Version = 4;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="net">Сеть для генерации вертикального сегмента</param>
    public ScsVerticalStructSegment(Acad.IAcadNet net)
        : base(net)
    {
        // The base constructor has already received net by this point; the check runs before the
        // container and groomer are built over this instance.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        // The container and the groomer both take this segment, so they must be created in the
        // constructor, after the base state exists.
        _wireSegmentsContainer = new WireSegmentsContainer(this);
        _groomer = new WireGroomer(this);
    }

    /// <summary>
    /// Наименование сегмента
    /// </summary>
    public override string TitleName =>
        string.Format(CadToolwareLocalizationDictionary.VerticalStrSegment.GetLocalizedString(), CanalMarking);

    /// <inheritdoc />
    public void UpdateTitleName() =>
        TitleName = string.Format(CadToolwareLocalizationDictionary.VerticalStrSegment.GetLocalizedString(), CanalMarking);

    /// <summary>
    /// Если канала собственного нет, получаем копию канала у родительского сегмента
    /// </summary>
    internal ScsCanal GetSelfCanalOrCopyFromParent()
    {
        // An existing own canal always wins, whatever RecreateCanal says.
        var selfCanal = GetChild<ScsCanal>();
        if (selfCanal != null)
            return selfCanal;

        // With no own canal and recreation switched off, callers get null rather than a new child
        // object.
        if (!RecreateCanal)
            return null;

        // Creates, clones and attaches a canal; after that, GetChild finds it, so later calls
        // return it without copying again.
        return CopyCanalFromParent();
    }

    /// <inheritdoc />
    public IScsCanal SelfOrParentCanal
    {
        get
        {
            // Unlike GetSelfCanalOrCopyFromParent, this never creates a canal; with no own canal
            // it returns the parent's Canal, and ParentSegment throws if there is no parent.
            var selfCanal = GetChild<ScsCanal>();
            return selfCanal ?? ParentSegment.Canal;
        }
    }

    /// <inheritdoc />
    public bool HasSelfMountSystem
    {
        get
        {
            var selfCanal = GetChild<ScsCanal>();
            // Only the segment's own canal counts here; a non-simple canal on the parent alone
            // gives false.
            return selfCanal != null && !selfCanal.IsSimpleCanal;
        }
    }

    /// <inheritdoc />
    public bool HasMountSystem
    {
        get
        {
            // Same test as HasSelfMountSystem, but the parent's canal counts when there is no own
            // canal.
            var canal = SelfOrParentCanal;
            return canal != null && !canal.IsSimpleCanal;
        }
    }

    /// <summary>
    /// Скопировать канал у родителя
    /// </summary>
    public void RecopyCanalFromParent()
    {
        // The cookie is scoped to this segment for the whole capture, copy and replace sequence.
        using (new RecreateCanalCookie(this))
        {
            // The old child is captured before CopyCanalFromParent attaches the new one, so both
            // are children until ReplaceCanal deletes the old one.
            var oldCanal = GetChild<ScsCanal>();
            // If there was no old canal, ReplaceCanal returns early, but the fresh copy stays
            // attached as the own canal.
            ReplaceCanal(oldCanal, CopyCanalFromParent());
        }
    }

    /// <summary>
    /// Сбросить настройки канала
    /// </summary>
    public void ResetCanalBinding()
    {
        using (new RecreateCanalCookie(this))
        {
            var oldCanal = GetChild<ScsCanal>();
            // A fresh ScsCanal with default parameters, created in this segment's own net.
            var newCanal = Net.ObjectFactory.CreateDo(typeof(ScsCanal), AcId.paperId) as ScsCanal;
            if (newCanal != null)
                AddChild(newCanal);

            // With no previous canal, the new default canal is still added and simply becomes the
            // own canal.
            ReplaceCanal(oldCanal, newCanal);
        }
    }

    private void ReplaceCanal(ScsCanal oldCanal, ScsCanal newCanal)
    {
        // If either side is null, nothing is moved or deleted; a new canal that a caller has
        // already added stays in place.
        if (oldCanal == null || newCanal == null)
            return;
        
        // Group bans move to the new canal before the old one is deleted, so they survive the
        // replacement.
        oldCanal.MoveGroupBansTo(newCanal);
        oldCanal.Delete();
        // Raised only after an actual swap, not on the early return.
        OnObjectStructChanged();
    }

    /// <summary>
    /// Скопировать параметры канала.
    /// Параметры берутся у текущего канала (дочернего либо родительского)
    /// </summary>
    public ScsCanal CopyCanalFromParent()
    {
        // Keeps the parent canal's runtime type and uses the parent canal's own net and paper id;
        // with no parent canal, a plain ScsCanal is made in this segment's net.
        var newCanal = (ParentSegment.Canal == null
            ? Net.ObjectFactory.CreateDo(typeof(ScsCanal),AcId.paperId)
            : ParentSegment.Canal.Net.ObjectFactory.CreateDo(ParentSegment.Canal.GetType(), ParentSegment.Canal.AcId.paperId)) as ScsCanal;
        if (newCanal == null)
            return null;

        // Without a parent canal, the new child keeps default parameters but is still attached.
        if (ParentSegment.Canal != null)
            CopyCanalParameters(newCanal, ParentSegment.Canal);

        // Attached only after cloning, so GetChild never returns a half-filled canal from here.
        AddChild(newCanal);
        return newCanal;
    }

    /// <summary>
    /// скопировать параметры канала
    /// </summary>
    /// <param name="newCanal">новый канал</param>
    /// <param name="parentCanal">канал из которого копируются параметры</param>
    private void CopyCanalParameters(ScsCanal newCanal, IScsCanal parentCanal)
    {
        // Copies the parent canal's state, including references, into the freshly created object.
        AcadObjectCloner.DeepCloneWithReferences((IAcadObject)parentCanal, (IAcadObject)newCanal);
       
        // Bans are removed after cloning so the copy does not carry the parent's group bans.
        newCanal.DeleteGroupBans();

        // Own volumes are replaced by per-item GetCopy results, so later edits here do not touch
        // the parent's entries.
        CanalVolumes.Clear();
        foreach (var canalVolume in ParentSegment.CanalVolumes)
            CanalVolumes.Add(canalVolume.GetCopy());

        // Spaces are rebuilt the same way as volumes, from the parent's list via GetCopy.
        CanalSpaces.Clear();
        foreach (var canalSpace in ParentSegment.CanalSpaces)
            CanalSpaces.Add(canalSpace.GetCopy());

        // Attachments are added with AddRange and no GetCopy, unlike the volumes and spaces above.
        CableVolumeAttachment.Clear();
        CableVolumeAttachment.VolumeAttachments.AddRange(ParentSegment.CableVolumeAttachment.VolumeAttachments);
    }

    /// <summary>
    /// Если нет собственного канала, берётся или создаётся канал родителя
    /// </summary>
    public override ICanalObject Canal => GetSelfCanalOrCopyFromParent() ?? ParentSegment.Canal;

    /// <summary>
    /// Explicit interface version with the same lookup, typed as IScsCanal for IScsWireTraceSegment
    /// callers.
    /// </summary>
    IScsCanal IScsWireTraceSegment.Canal => GetSelfCanalOrCopyFromParent() ?? ParentSegment.Canal;

    /// <summary>
    /// Returns the container's list itself, so callers that add or remove items change the stored
    /// list.
    /// </summary>
    [UgoProperty(PrpType = PropertyType.INNER, ItemType = typeof(ScsCanalVolume))]
    public List<ScsCanalVolume> SelfCanalVolumes => _wireSegmentsContainer.CanalVolumes;

    /// <summary>
    /// Like SelfCanalVolumes, this hands out the container's stored list instead of a copy.
    /// </summary>
    [UgoProperty(PrpType = PropertyType.INNER, ItemType = typeof(ScsCanalSpace))]
    public List<ScsCanalSpace> SelfCanalSpaces => _wireSegmentsContainer.CanalSpaces;

    /// <inheritdoc />
    public List<ScsCanalVolume> CanalVolumes => SelfCanalVolumes;

    /// <inheritdoc />
    public List<ScsCanalSpace> CanalSpaces => SelfCanalSpaces;

    /// <summary>
    /// Both accessors go to the groomer, so the attachment lives there rather than in a field of
    /// this class; null is rejected.
    /// </summary>
    [UgoProperty]
    public ScsCableVolumeAttachment CableVolumeAttachment
    {
        get => _groomer.CableVolumeAttachment;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _groomer.CableVolumeAttachment = value;
        }
    }

    /// <inheritdoc />
    public List<ScsSegmentCable> RouteCables => ParentSegment.RouteCables;

    /// <inheritdoc />
    public GroomingItem GroomingItem => _groomer.GroomingItem;

    /// <summary>
    /// Родительский сегмент
    /// </summary>
    public IScsWireTraceSegment ParentSegment
    {
        get
        {
            // Looks for an IScsWireTraceSegment among the ancestors of ParentObject; a null
            // ParentObject leaves the cache empty.
            if (_parentSegment == null)
                _parentSegment = ParentObject?.GetParent<IScsWireTraceSegment>() as IScsWireTraceSegment;

            // Every member that reaches ParentSegment throws for a segment with no such ancestor.
            if (_parentSegment == null)
                throw new System.Exception("Parent of type IScsWireTraceSegment not found");

            return _parentSegment;
        }
    }

    /// <summary>
    /// Длина вертикального ТМЗУ сегмента в м.б.
    /// </summary>
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [PropertyOrder(202)]
    [Reflection.Property(
        Text = PlatformLocalizationDictionary.VerticalSegmentLengthM,
        Category = PlatformLocalizationDictionary.CategoryGeometry,
        ReadOnly = true)]
    public double SegmentLengthInM => Math.Round(Length / 1000.0, 2);

    /// <inheritdoc />
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [PropertyOrder(300)]
    [Reflection.Property(
        Text = PlatformLocalizationDictionary.Comments,
        Category = WireCommonLocalizationDictionary.CanalProperties,
        ReadOnly = true)]
    public string CanalMarking => SelfOrParentCanal?.Db?.DbName ?? DefaultStringValue;

    /// <inheritdoc />
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [PropertyOrder(303)]
    [Reflection.Property(
        Text = PlatformLocalizationDictionary.CanalName,
        Category = WireCommonLocalizationDictionary.CanalProperties,
        ReadOnly = true)]
    public string CanalName
    {
        get
        {
            // Reading this can create and attach an own canal when RecreateCanal is true.
            var canal = GetSelfCanalOrCopyFromParent();
            if (canal?.Db != null)
                return canal.Db.DbNaming;

            return DefaultStringValue;
        }
    }

    /// <inheritdoc />
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [PropertyOrder(304)]
    [Reflection.Property(
        Text = PlatformLocalizationDictionary.DescriptionCanal,
        Category = WireCommonLocalizationDictionary.CanalProperties,
        ReadOnly = true)]
    public string CanalDescription
    {
        get
        {
            // Like CanalName, this read may clone the parent canal into a new child first.
            var canal = GetSelfCanalOrCopyFromParent();
            if (canal?.Db != null)
                return canal.Db.DbDescription;

            return DefaultStringValue;
        }
    }

    /// <inheritdoc />
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [PropertyOrder(305)]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.NumberOfWiringDocument,
        Category = WireCommonLocalizationDictionary.CanalProperties,
        ReadOnly = true,
        Application = new[] { ApplicationTypeEnum.SCS })]
    public string CanalFireProofSystems
    {
        get
        {
            // Reads FireProofCableSystems from the canal's Db record, falling back to "-" when
            // there is none.
            var canal = GetSelfCanalOrCopyFromParent();
            if (canal?.Db != null)
                return canal.Db.FireProofCableSystems;

            return DefaultStringValue;
        }
    }

    /// <summary>
    /// The getter defaults to 1 without a canal; the grid makes the property read-only while the
    /// count is automatic.
    /// </summary>
    [PropertyOrder(401)]
    [DynamicPropertyFilter(typeof(IsSelfCanalCableOrTube))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.CanalCount,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    [DynamicPropertyReadOnly(typeof(IsAutomaticCanalCount))]
    public int CanalCount
    {
        get => GetSelfCanalOrCopyFromParent()?.CanalCount ?? 1;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            // Values above 300 are dropped silently: 301 leaves the count unchanged and skips
            // regrooming.
            if(value > 300 || canal == null)
                return;

            canal.CanalCount = value;
            // UpdateGrooming forwards to the parent, so the whole parent segment is regroomed
            // after the change.
            UpdateGrooming();
        }
    }

    /// <summary>
    /// Defaults to true when no canal is available, and changing it regrooms through the parent.
    /// </summary>
    [PropertyOrder(402)]
    [DynamicPropertyFilter(typeof(IsSelfCanalCableOrTube))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.AutoCanalCount,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    public bool AutoCanalCount
    {
        get => GetSelfCanalOrCopyFromParent()?.AutoCanalCount ?? true;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal == null)
                return;

            canal.AutoCanalCount = value;
            UpdateGrooming();
        }
    }

    /// <summary>
    /// Defaults to BY_VOLUME without a canal; the property is shown only for the filter
    /// IsSelfCanalCableOrTube.
    /// </summary>
    [PropertyOrder(405)]
    [DynamicPropertyFilter(typeof(IsSelfCanalCableOrTube))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.RestrictCablesType,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    public ScsRestrictionCablesInCanalEnum RestrictCablesType
    {
        get => GetSelfCanalOrCopyFromParent()?.RestrictCablesType ?? ScsRestrictionCablesInCanalEnum.BY_VOLUME;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal == null)
                return;

            canal.RestrictCablesType = value;
            // Any change of restriction type resets the canal count to 1 before regrooming.
            canal.CanalCount = 1;
            UpdateGrooming();
        }
    }

    /// <summary>
    /// Shown only when IsSelfCanalRestrictCablesByNumber allows it; defaults to 1 without a canal.
    /// </summary>
    [PropertyOrder(406)]
    [DynamicPropertyFilter(typeof(IsSelfCanalRestrictCablesByNumber))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.RestrictCablesCount,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    public int RestrictCablesCount
    {
        get => GetSelfCanalOrCopyFromParent()?.RestrictCablesCount ?? 1;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal == null)
                return;

            canal.RestrictCablesCount = value; 
            // As with the restriction type, a new limit resets the canal count to 1 before the
            // parent regrooms.
            canal.CanalCount = 1;
            UpdateGrooming();
        }
    }

    /// <summary>
    /// Writes only to the canal; unlike the count setters, it does not trigger regrooming.
    /// </summary>
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.MountFreq,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    [PropertyOrder(407)]
    public double MountFrequency
    {
        get => GetSelfCanalOrCopyFromParent()?.MountFreq ?? 1;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if (canal == null)
                return;

            canal.MountFreq = value;
        }
    }
    
    /// <summary>
    /// Shown read-only in the grid, but the setter still writes CordS to the canal, without
    /// regrooming.
    /// </summary>
    [DynamicPropertyFilter(typeof(IsNotSimpleSelfCanalPropertyFilter))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.SCord,
        Category = WireCommonLocalizationDictionary.CanalCalculationParameters,
        ReadOnly = true)]
    public double CablesSquare
    {
        get => GetSelfCanalOrCopyFromParent()?.CordS ?? 0;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal != null)
                canal.CordS = value;
        }
    }

    /// <summary>
    /// Mirrors CordN on the canal; defaults to 0 without a canal.
    /// </summary>
    [DynamicPropertyFilter(typeof(IsNotSimpleSelfCanalPropertyFilter))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.NCord,
        Category = WireCommonLocalizationDictionary.CanalCalculationParameters,
        ReadOnly = true)]
    public int CablesCount
    {
        get => GetSelfCanalOrCopyFromParent()?.CordN ?? 0;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal != null)
                canal.CordN = value;
        }
    }

    /// <summary>
    /// Mirrors Filling on the canal; defaults to 0 without a canal.
    /// </summary>
    [DynamicPropertyFilter(typeof(IsNotSimpleSelfCanalPropertyFilter))]
    [Reflection.Property(
        Text = WireCommonLocalizationDictionary.CanalFillingRatio,
        Category = WireCommonLocalizationDictionary.CanalCalculationParameters,
        ReadOnly = true)]
    public double Filling
    {
        get => GetSelfCanalOrCopyFromParent()?.Filling ?? 0;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal != null)
                canal.Filling = value;
        }
    }

    /// <inheritdoc />
    [DynamicPropertyFilter(typeof(IsVerticalSegmentWithSelfCanalPropertyFilter))]
    [Reflection.Property(
        Text = PlatformLocalizationDictionary.InSpecification,
        Category = WireCommonLocalizationDictionary.CanalProperties)]
    [PropertyOrder(407)]
    public bool IsInSpecification
    {
        // Defaults to false without a canal; the setter changes only IsSpec.
        get => GetSelfCanalOrCopyFromParent()?.IsSpec ?? false;
        set
        {
            var canal = GetSelfCanalOrCopyFromParent();
            if(canal == null)
                return;

            canal.IsSpec = value;
        }
    }

    /// <inheritdoc />
    public override void InitializeWith(IVerticalStructSegment tubePart)
    {
        // The base state is copied first, whatever the concrete type of the source.
        Guard.ThrowIf.Argument.IsNull(tubePart, nameof(tubePart));
        base.InitializeWith(tubePart);
        
        // Only another ScsVerticalStructSegment passes on its canal; other sources get only the
        // base initialization.
        if ((tubePart as ScsVerticalStructSegment) is not { } fromVerticalSegment)
            return;
        
        // The cookie wraps the source segment, not this one, while its canal and properties are
        // read.
        using (new RecreateCanalCookie(fromVerticalSegment))
        {
            // If the source has no own canal, the method stops and leaves this segment's canal as
            // it was.
            if (fromVerticalSegment.GetChild<ScsCanal>() is not { } childFromCanal)
                return;

            // The target canal gets the source canal's runtime type and is created through the
            // source canal's net.
            if (childFromCanal.Net.ObjectFactory.CreateDo(childFromCanal.GetType(), childFromCanal.AcId.paperId) is not ScsCanal canalForCopy)
                return;

            var oldCanalInSelf = GetChild<ScsCanal>();
            // The old canal is detached with RemoveChild, without the group-ban transfer that
            // ReplaceCanal does.
            if (oldCanalInSelf != null)
                RemoveChild(oldCanalInSelf);

            // The cloned canal keeps any group bans from the source, unlike CopyCanalParameters,
            // which deletes them.
            AcadObjectCloner.DeepCloneWithReferences(childFromCanal, canalForCopy); 
            AddChild(canalForCopy);

            // Only the volumes are cleared; spaces and the cable volume attachment stay as they
            // were.
            CanalVolumes.Clear();
            // These setters write into the canal just attached; the AutoCanalCount and CanalCount
            // setters each ask the parent to regroom, and a count above 300 is ignored.
            AutoCanalCount = fromVerticalSegment.AutoCanalCount;
            CanalCount = fromVerticalSegment.CanalCount;
            IsInSpecification = fromVerticalSegment.IsInSpecification;
            // Persists the segment after the canal swap and the property copies.
            this.Save();
        }
    }

    /// <inheritdoc />
    public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType) => ParentSegment.Reset(appType, conType);

    /// <inheritdoc />
    public ScsSegmentCable AppendCable(CableSettings cableSettings)
    {
        // Null settings are rejected here, before the call reaches the parent.
        Guard.ThrowIf.Argument.IsNull(cableSettings, nameof(cableSettings));
        // The cable is added to the parent segment, which owns RouteCables for both.
        return ParentSegment.AppendCable(cableSettings);
    }

    /// <inheritdoc />
    public void AppendUserCable(
        ApplicationTypeEnum appType, 
        CableTypeEnum conType, 
        GlobalId masterId, 
        GlobalId outId) => 
        ParentSegment.AppendUserCable(appType, conType, masterId, outId);

    /// <inheritdoc />
    public ScsCustomUserCable GetUserCable(
        ApplicationTypeEnum appType, 
        CableTypeEnum conType, 
        GlobalId masterId, 
        GlobalId outId) =>
        ParentSegment.GetUserCable(appType, conType, masterId, outId);

    /// <inheritdoc />
    public void RemoveUserCable(
        ApplicationTypeEnum appType,
        CableTypeEnum conType,
        GlobalId masterId,
        GlobalId outId) =>
        ParentSegment.RemoveUserCable(appType, conType, masterId, outId);

    /// <inheritdoc />
    public GroomingItem DoGrooming() => _groomer.DoGrooming(new GroomingParameters(false, SegmentId));

    /// <inheritdoc />
    public List<GroomingCableGroup> GetGroomingCableGroups() =>
        _groomer.GetGroomingCableGroups(new GroomingParameters(false, SegmentId));

    /// <inheritdoc />
    public bool Clear() => ParentSegment.Clear();

    /// <inheritdoc />
    public void Clear(ApplicationTypeEnum ops, CableTypeEnum control) => ParentSegment.Clear(ops, control);

    /// <inheritdoc />
    public void UpdateGrooming() => ParentSegment.UpdateGrooming();

    /// <inheritdoc />
    public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables) =>
        ParentSegment.GetAllSegmentCables(index, toSingleCables);
}
