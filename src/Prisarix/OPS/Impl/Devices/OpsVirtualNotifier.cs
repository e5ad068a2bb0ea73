/*
 * Models a virtual sound notifier, a vertical cable object that works as a secondary sound source
 * whose emitted level is derived from the primary notifiers linked to it. Links are stored as
 * object references in NotifiersList. Notifiers resolves them to live IOpsNotifier objects.
 * GetAcceptedPrimaryLevels measures each accepted primary at this object's plan position and
 * mounting height, SumPrimaryLevels combines those levels, and GetEmittedLevel passes the sum,
 * SoundMax and SoundFadingValue to OpsSecondarySoundSourceLevel. A component gives new objects a
 * default layer and a 1500 mm mounting height. The property grid menu adds a button that closes
 * the hosting compose form, lets the user pick notifiers on the current sheet, highlights them and
 * attaches them.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.SoundMap;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.OPS.Impl.PropertyVisible;
using Quick = Prisarix.CAE.GUI.StructureCompose.StructureComposeBaseWindow;
using Window = System.Windows.Window;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Impl.Devices;

[UgoType(UgoTypeCode.OpsVirtualNotifier, Version = OpsVirtualNotifier.Version, Text = ObjectLibOpsLocalizationDictionary.TID_VIRTUAL_NOTIFIER)]
[PropertyGridMenuProvider(typeof(OpsVirtualNotifierMenu))]
public sealed class OpsVirtualNotifier : ScsVerticalCableObject, IOpsSecondarySoundEmitter, IOpsSoundEmitter, IAutoRotateOnInstall, INotRotatableDuringInsert
{
    public const int Version = 22;

    /// <summary>
    /// Backing field for EmitterLength. The setter never stores a negative value, and the getter
    /// still reports 0 for one.
    /// </summary>
    private double _emitterLength;

    /// <summary>
    /// Resolves the IContainer from the platform and delegates to the two-argument constructor.
    /// </summary>
    public OpsVirtualNotifier(IAcadNet net)
        : this(
            net, CwPlatform.ResolveNotNull<IContainer>())
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Defaults to 10 and is always passed to the secondary-level calculation as its third
    /// argument, whether or not notifiers are linked.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(211)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_FADING, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP)]
    public double SoundFadingValue { get; set; } = 10;

    /// <summary>
    /// Starts at 180. EmitterConeAngle replaces any value outside (0, 360] with 180.
    /// </summary>
    private double _coneAngle = 180;

    /// <summary>
    /// Persisted references to linked primaries, filled by AttachNotifiers and cleared by resetting
    /// NotifiersNames. Entries may point at dead or non-notifier objects, so readers filter them
    /// (see Notifiers and HasNotifiers).
    /// </summary>
    [UgoProperty(PrpType = PropertyType.List)]
    public List<AcadObjectRef> NotifiersList { get; } = new();

    public OpsVirtualNotifier(IAcadNet net, IContainer container) : base(net, container)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(container, nameof(container));
    }

    public override double DownHeight => LowEndHeightMm;

    public override double UpHeight => UpEndHeightMm;

    /// <summary>
    /// Derived from the end heights, so assignments are discarded. For example, LowEndHeightMm 1000
    /// and UpEndHeightMm 2500 give a length of 1500.
    /// </summary>
    public override double Length
    {
        get => UpEndHeightMm - LowEndHeightMm;
        set { }
    }

    public override bool NeedTraceConnection => false;

    /// <summary>
    /// The device name shown in the grid reads and writes TitleName directly.
    /// </summary>
    [PropertyOrder(99)]
    [Reflection.Property(Text = PlatformLocalizationDictionary.TID_DEVICE_NAME, Category = PlatformLocalizationDictionary.TID_GENERAL_INFORMATION_CATEGORY_NAME)]
    public override string Label
    {
        get => TitleName;
        set => TitleName = value;
    }

    /// <summary>
    /// User-entered maximum level, passed as the second argument to
    /// OpsSecondarySoundSourceLevel.GetEmittedLevel. The grid shows either this or the read-only
    /// NotifiersSoundMax at the same order 209, as chosen by the two dynamic filters.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(209)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_MAX_SOUND_VALUE, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP)]
    [DynamicPropertyFilter(typeof(VirtualNotifierHasNotMainNotifiers))]
    public double SoundMax { get; set; }

    /// <summary>
    /// Recomputed on every read: the combined level at 1000 Hz of the primaries accepted for this
    /// object's own acoustic mode.
    /// </summary>
    [PropertyOrder(209)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_MAX_SOUND_VALUE, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP, ReadOnly = true)]
    [DynamicPropertyFilter(typeof(VirtualNotifierHasMainNotifiers))]
    public double NotifiersSoundMax => SumPrimaryLevels(SoundFrequency._1000Гц, FindOwnMode());

    /// <summary>
    /// The getter wraps the current live notifiers only to display their labels. The setter acts
    /// only on null, which is what the reset menu item sends; it clears the links and saves, but
    /// only when there was at least one link. Any non-null value is ignored.
    /// </summary>
    [ResetValueMenuItem]
    [PropertyOrder(210)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_VIRTUAL_NOTIFIER_PROP_NOTIFIER, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP)]
    public SecondNotifier? NotifiersNames
    {
        get => new SecondNotifier(Notifiers);
        set
        {
            if (value == null && NotifiersList.Count > 0)
            {
                NotifiersList.Clear();
                SaveMe();
            }
        }
    }

    /// <summary>
    /// Display wrapper for the grid. ToString joins labels with "; ", so notifiers labelled N1 and
    /// N2 show as "N1; N2".
    /// </summary>
    public sealed class SecondNotifier
    {
        private readonly IReadOnlyList<IOpsNotifier> _notifiers;

        public SecondNotifier(IReadOnlyList<IOpsNotifier> notifiers)
        {
            Guard.ThrowIf.Argument.IsNull(notifiers, nameof(notifiers));

            _notifiers = notifiers;
        }

        public override string ToString()
        {
            return _notifiers.Select(notifier => notifier.Label).CombineStringsWithSeparator("; ");
        }
    }

    /// <summary>
    /// Builds a new list on each read: it keeps only references whose target is an IOpsNotifier and
    /// is still alive.
    /// </summary>
    public IReadOnlyList<IOpsNotifier> Notifiers => NotifiersList.Select(objRef => objRef.RefObject).OfType<IOpsNotifier>().Where(notifier => notifier.IsObjectAlive).ToList();

    /// <summary>
    /// Read-only final level at 1000 Hz, computed through GetEmittedLevel with the own acoustic
    /// mode.
    /// </summary>
    [PropertyOrder(212)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP, Description = ObjectLibOpsLocalizationDictionary.TID_VIRTUAL_NOTIFIER_SOUND_CALCULATION_PROP_DESCR)]
    public double SecondSoundMax => GetEmittedLevel(SoundFrequency._1000Гц, FindOwnMode());

    [UgoProperty]
    [PropertyOrder(213)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_TITLE_EMITTER_CONE_ANGLE, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP, Description = ObjectLibOpsLocalizationDictionary.TID_OPS_SOUND_EMITTER_CONE_ANGLE_PROP_DESCR)]
    public double EmitterConeAngle
    {
        // Falls back to 180 for a non-positive field value as well, so the reported angle always
        // lies in (0, 360].
        get => _coneAngle <= 0 ? 180 : _coneAngle;
        set
        {
            // For example, 400 or -5 becomes 180, while 90 is stored as 90.
            if (value <= 0 || value > 360)
                _coneAngle = 180;
            else
                _coneAngle = value;
        }
    }

    [UgoProperty]
    [PropertyOrder(214)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TID_OPS_EMITTER_LENGTH, Category = ObjectLibOpsLocalizationDictionary.TID_COMMON_SOUND_VALUE_GROUP)]
    public double EmitterLength
    {
        get => _emitterLength < 0 ? 0 : _emitterLength;
        set
        {
            // A negative value is ignored and the previous length is kept.
            if (value >= 0)
                _emitterLength = value;
        }
    }

    /// <summary>
    /// IsSpec, DbId and IsDoMarking are fixed at false, -1 and false, and their setters discard
    /// assignments.
    /// </summary>
    public override bool IsSpec
    {
        get => false;
        set { }
    }

    public override int DbId
    {
        get => -1;
        set { }
    }

    public override bool IsDoMarking
    {
        get => false;
        set { }
    }

    /// <summary>
    /// When no reference resolves to a live object, null is passed instead of a primary sum, so no
    /// primary measurement is made. SoundMax and SoundFadingValue are passed in either case.
    /// </summary>
    private double GetEmittedLevel(SoundFrequency frequency, OpsAcousticMode? mode)
    {
        return OpsSecondarySoundSourceLevel.GetEmittedLevel(
            HasNotifiers ? SumPrimaryLevels(frequency, mode) : null,
            SoundMax,
            SoundFadingValue);
    }

    /// <summary>
    /// Returns null when the object lies in no acoustic mode area, and that null flows on to
    /// SelectAcceptedPrimaries.
    /// </summary>
    [CanBeNull]
    private OpsAcousticMode? FindOwnMode()
    {
        return OpsAcousticMode.TryForAreaObject(this, out OpsAcousticMode mode) ? mode : null;
    }

    private double SumPrimaryLevels(SoundFrequency frequency, OpsAcousticMode? mode)
    {
        return GetAcceptedPrimaryLevels(frequency, mode).SumLevels();
    }

    /// <summary>
    /// Measures at a point with this object's plan X and Y and a Z equal to its mounting height.
    /// The measurement height comes from OpsSoundMeasurementHeight, and each primary kept by
    /// SelectAcceptedPrimaries for the mode contributes one level.
    /// </summary>
    private ImmutableArray<double> GetAcceptedPrimaryLevels(SoundFrequency frequency, OpsAcousticMode? mode)
    {
        var sourcePoint = new Point3d(AreaPosition.X, AreaPosition.Y, MountingHeightMm);
        var calculatePointHeight = OpsSoundMeasurementHeight.GetForAreaObject(this);
        ImmutableArray<IOpsNotifier> acceptedNotifiers = OpsSecondarySoundSourceLevel.SelectAcceptedPrimaries(
            Notifiers,
            mode);
        // The capacity equals the accepted count and exactly one level is added per notifier.
        // MoveToImmutable requires Count to equal Capacity, so the two must stay in step.
        ImmutableArray<double>.Builder builder = ImmutableArray.CreateBuilder<double>(acceptedNotifiers.Length);
        foreach (IOpsNotifier acceptedNotifier in acceptedNotifiers)
        {
            builder.Add(acceptedNotifier.GetSoundAtPoint(sourcePoint, calculatePointHeight, frequency));
        }

        return builder.MoveToImmutable();
    }

    /// <summary>
    /// To the sound map the object is a wall-mounted emitter with a cone, positioned at
    /// AreaPosition and MountingHeightMm.
    /// </summary>
    OpsNotifierMountType IOpsSoundEmitter.SoundEmitterType => OpsNotifierMountType.Wall;

    Point3d IOpsSoundEmitter.EmitterAreaPosition => AreaPosition;

    /// <summary>
    /// The emission direction is the object's Rotation turned by π/2 (90°) about the Z axis.
    /// </summary>
    Point3d IOpsSoundEmitter.EmitterRotation => Rotation.GetRotated(Point3d.AxeZ, Math.PI / 2D);

    bool IOpsSoundEmitter.HasCone => true;

    double IOpsSoundEmitter.ConeAngle => EmitterConeAngle;

    double IOpsSoundEmitter.EmitterLinearSizeMm => EmitterLength;

    double IOpsSoundEmitter.EmitterHeightMm => MountingHeightMm;

    double IOpsSoundEmitter.GetSourceLevel(SoundFrequency frequency)
    {
        return GetEmittedLevel(frequency, FindOwnMode());
    }

    /// <summary>
    /// The secondary-emitter entry point uses the caller's mode instead of looking one up, and
    /// rejects null.
    /// </summary>
    double IOpsSecondarySoundEmitter.GetSourceLevel(SoundFrequency frequency, OpsAcousticMode mode)
    {
        Guard.ThrowIf.Argument.IsNull(mode, nameof(mode));
        return GetEmittedLevel(frequency, mode);
    }

    /// <summary>
    /// Notifiers is re-read on each iteration, so a live notifier already linked, or repeated
    /// earlier in the input, is not added again. SaveMe runs once at the end, even when nothing was
    /// added.
    /// </summary>
    public void AttachNotifiers(IReadOnlyList<IOpsNotifier> notifiers)
    {
        foreach (var notifier in notifiers)
        {
            if (!Notifiers.Contains(notifier))
            {
                AcadObjectRef objRef = new(this) { AcId = notifier.AcId, RefObject = notifier };
                NotifiersList.Add(objRef);
            }
        }

        SaveMe();
    }

    public bool IsAutoRotate => true;

    /// <summary>
    /// Checks for any live referenced object, without the IOpsNotifier type filter that Notifiers
    /// applies.
    /// </summary>
    public bool HasNotifiers => NotifiersList.Any(objRef => objRef.RefObject?.IsObjectAlive ?? false);
}

/// <summary>
/// Puts new virtual notifiers on the default layer keyed by the type name and sets their mounting
/// height to 1500 mm.
/// </summary>
[Component]
internal sealed class OpsVirtualNotifierDefaultLayerSetter : IDefaultDataSetterT<OpsVirtualNotifier>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public OpsVirtualNotifierDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(OpsVirtualNotifier objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(OpsVirtualNotifier));
        objToSetup.MountingHeightMm = 1500;
    }
}

public sealed class OpsVirtualNotifierMenu : IPropertyGridMenuProvider
{
    private readonly Acad.Interop.NativeComponent.IAcadDBSetter _acadDBSetter;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly ICaeObjectHighlightService _caeObjectHighlightService;
    public OpsVirtualNotifierMenu()
    {
        _acadDBSetter = CwPlatform.ResolveNotNull<Acad.Interop.NativeComponent.IAcadDBSetter>();
        _acadServicesScaledSelection = CwPlatform.ResolveNotNull<IScaledSelectionService>();
        _caeObjectHighlightService = CwPlatform.ResolveNotNull<ICaeObjectHighlightService>();
    }

    /// <summary>
    /// Offers no buttons for a multi-object selection or for anything other than a virtual
    /// notifier. Otherwise it returns one button wired to SelectNotifiers.
    /// </summary>
    public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
    {
        var buttons = new List<PropertyGridButtonCommandItem>();

        if (objs.Count > 1)
        {
            return buttons;
        }
        if (objs[0] is not OpsVirtualNotifier)
        {
            return buttons;
        }

        var button = new PropertyGridButtonCommandItem("_selectNotifiers", ObjectLibOpsLocalizationDictionary.TID_COMMAND_SELECT_NOTIFIERS.GetLocalizedString(),
            Images.mark_with_text);
        button.Click += SelectNotifiers;
        buttons.Add(button);
        return buttons;
    }

    /// <summary>
    /// Works only when the grid sits in a Quick form. It sets ShowAgain and registers the plan
    /// selection as the after-close action before closing, so the user picks objects on the drawing
    /// while the form is closed.
    /// </summary>
    private void SelectNotifiers(object? sender, PropertyGridButtonEventArg? eventArgs)
    {
        if (eventArgs?.PropertyGrid is not PropertyGridView { ParentForm: { } } vw) return;

        if (vw.ParentForm is not Quick quick) return;

        quick.ShowAgain = true;
        quick.OnAfterCloseAction = SelectNotifiersOnPlan;

        quick.Close();
    }

    /// <summary>
    /// Stops unless the virtual notifier lies on the paper that is currently open.
    /// </summary>
    private void SelectNotifiersOnPlan(Quick form)
    {
        if (form.ViewModel?.SelectedObject is not OpsVirtualNotifier virtualNotifier) return;

        var acId = virtualNotifier.AcId;
        if (_acadDBSetter.GetCurrentPaperId() != acId.paperId) return;

        SelectNotifiersOnPlan(virtualNotifier);
    }

    /// <summary>
    /// First highlights the existing links, then prompts for a selection and keeps only ids on the
    /// notifier's paper. A cancelled prompt (null) returns without changing the links. Opened
    /// objects that are not IOpsNotifier are dropped, and the new picks are highlighted.
    /// </summary>
    private void SelectNotifiersOnPlan(OpsVirtualNotifier virtualNotifier)
    {
        _caeObjectHighlightService.Reset();
        ShowSelectedNotifiers(virtualNotifier.Notifiers);

        string msg = "\n" + CaeProjectLocalizationDictionary
            .TID_SELECT_SPECIFIED_OBJECTS.GetLocalizedString();
        IEnumerable<GlobalId> selected = _acadServicesScaledSelection
            .SelectWoSet(msg)?
            .Where(id => id.paperId == virtualNotifier.AcId.paperId);

        List<GlobalId>? ids = selected?.ToList();
        if (ids == null) return;

        var net = virtualNotifier.Net;
        List<IOpsNotifier>? notifiers = ids
            .Select(net.OpenObject)
            .OfType<IOpsNotifier>().ToList();
        ShowSelectedNotifiers(notifiers);

        _caeObjectHighlightService.ResetWithResponse("\n" + CaeProjectLocalizationDictionary
            .TID_SELECT_SPECIFIED_OBJECTS_WITHOUT_OLD.GetLocalizedString());
        // Merges the new picks with the existing links and removes duplicates. AttachNotifiers
        // then skips notifiers that are already linked.
        notifiers.AddRange(virtualNotifier.Notifiers);
        notifiers = notifiers.Distinct().ToList();
        virtualNotifier.AttachNotifiers(notifiers);
    }

    private void ShowSelectedNotifiers(IReadOnlyList<IOpsNotifier> notifiers)
    {
        foreach (var notifier in notifiers)
        {
            _caeObjectHighlightService.AddTrueObject(notifier.AcId);
        }
    }
}
