/*
 * Models one volume of a grooming space, a percentage share of that space, and fills it with
 * cables while tracking their count and the area they use. Size, shape and area come from the
 * owning GroomingSpaceItem: width is the space width scaled by VolumeSize, and height and diameter
 * are taken unchanged. AddCable first asks GetAllowedCableNumber, which checks that a cable fits
 * the dimensions and divides the free area, capped by MaxSpace, by the area one cable takes under
 * the grooming type. It then applies the space's cable-count limit. PUE cable groups recorded on
 * the volume decide which cables it accepts under the PUE method, and volumes of an EMPTY space
 * accept any cable without limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyVisible.PropertyVisible;
using static Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS.CableGrooming;
using Prisarix.Studio.Tree;
using IGroomingItemId = Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity.IGroomingItemId;
using GroomingVolumeId = Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity.GroomingVolumeId;
using IGroomingItemIdProvider = Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity.IGroomingItemIdProvider;
using WireImages = Prisarix.ObjectLib.WireCommon.Db.Images;

namespace Prisarix.SCS;

public sealed class GroomingVolumeItem : ItemComposite, ISpaceType, IGroomingItemIdProvider
{
    /// <summary>
    /// Shown in Text and the volume label; it is set from outside but read only within the class.
    /// </summary>
    private int _childId;
    /// <summary>
    /// Percent of the space width the volume takes, 100 by default.
    /// </summary>
    private double _volumeSize = 100;

    /// <summary>
    /// Groups of cables already placed or claimed here; under the PUE method only cables of these
    /// groups are accepted.
    /// </summary>
    public HashSet<PueCableGroupEnum> PueCableGroups { get; } = new();
    private CableGroomingTypeEnum _cableGroomingType = CableGroomingTypeEnum.MULTI_LAYER;
    /// <summary>
    /// Percent of the volume area that may be filled, 100 by default.
    /// </summary>
    private double _maxSpace = 100;

    public GroomingSpaceItem SpaceItem { get; }

    public GroomingVolumeItem(GroomingSpaceItem spaceItem)
    {
        SpaceItem = spaceItem;
        IsCategorized = true;
    }

    public int Id { get; set; }

    public int ChildId
    {
        private get => _childId;
        set
        {
            _childId = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(102)]
    [Property(
        Text = WireCommonLocalizationDictionary.ELECTRIC_CABLE_VOLUME,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_GENERAL,
        Description = WireCommonLocalizationDictionary.ELECTRIC_CABLE_VOLUME_DESCRIPTION
    )]
    public double VolumeSize
    {
        get =>
            _volumeSize < 0
                ? 0
                : _volumeSize;
        // Values outside 0 to 100 are ignored and leave the size unchanged. Under a
        // GroomingSpaceItem parent the value is cut to what PossibleVolumeSize allows, e.g. 80
        // becomes 30 when it returns 30.
        set
        {
            if (value < 0 || value > 100)
            {
                return;
            }

            _volumeSize = Parent switch
            {
                GroomingSpaceItem scsSpace => Math.Min(value, scsSpace.PossibleVolumeSize(this)),
                _ => value,
            };

            OnTextChanged();
        }
    }

    [PropertyOrder(103)]
    [Property(
        Text = WireCommonLocalizationDictionary.ELECTRIC_CABLE_VOLUME_CROUPS,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_GENERAL,
        HasResetMenuItem = true
    )]
    public List<PueCableGroupEnum> PueCableGroupsToShow
    {
        get => PueCableGroups.ToList();
        // Only null has an effect, and it clears all groups; any list passed in is ignored.
        set
        {
            if (value == null)
            {
                PueCableGroups.Clear();
            }
        }
    }

    public override IEnumerable<Enum> Images
    {
        get
        {
            var img = WireImages.CORD_DOUBLE_LAYER;

            switch (GroomingType)
            {
                case CableGroomingTypeEnum.SINGLE_LAYER_SAME_DIAMETER:
                    img = WireImages.CORD_DOUBLE_LAYER_PLUS;
                    break;
                case CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE:
                    img = WireImages.CORD_DOUBLE_LAYER_EMPTY;
                    break;
                case CableGroomingTypeEnum.MULTI_LAYER:
                    img = WireImages.CORD_DOUBLE_LAYER;
                    break;
            }

            return new List<Enum> { img };
        }
    }

    /// <summary>
    /// Formats the child id, the size and the fill percent with the localized pattern.
    /// </summary>
    public override string Text =>
        string.Format(WireCommonLocalizationDictionary.GROOMING_VOLUME.GetLocalizedString(),
            ChildId,
            VolumeSize.ToInvariantString(),
            FillCoef
        );

    public string VolumeLabel
    {
        get
        {
            // Volumes of a non-EMPTY space are labelled "<space label> [ <localized volume text>
            // ]"; volumes of an EMPTY space report the not-attached marker.
            if (SpaceType != GroomingSpaceTypeEnum.EMPTY)
            {
                return SpaceItem.SpaceLabel + " [ " +
                       string.Format(WireCommonLocalizationDictionary.GROOMING_VOLUME_LABEL.GetLocalizedString(), ChildId) +
                       " ]";
            }

            return GroomingCableItem.NotAttached;
        }
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.NAME, Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_GENERAL, ReadOnly = true)]
    public string VolumeName => Text;

    [Property(Visible = false)]
    public GroomingSpaceTypeEnum SpaceType => SpaceItem.SpaceType;

    [PropertyOrder(101)]
    [DynamicPropertyFilter(typeof(AppTypeIsElectrica))]
    [Property(
        Text = WireCommonLocalizationDictionary.ELECTRIC_GROOMING_TYPE,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_GENERAL
    )]
    public CableGroomingTypeEnum GroomingType
    {
        // The stored type is overridden by shape. A circle always reports multi-layer, and a
        // linear space reports single layer without gaps in place of multi-layer. The setter
        // stores the raw value, so these overrides never overwrite it.
        get
        {
            if (SpaceType == GroomingSpaceTypeEnum.LINEAR && _cableGroomingType == CableGroomingTypeEnum.MULTI_LAYER)
            {
                return CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE;
            }

            if (SpaceType == GroomingSpaceTypeEnum.CIRCLE)
            {
                return CableGroomingTypeEnum.MULTI_LAYER;
            }

            return _cableGroomingType;
        }
        set
        {
            _cableGroomingType = value;

            OnImagesChanged();
        }
    }

    /// <summary>
    /// Writes the effective GroomingType, the clamped size and the fill cap. The group list is
    /// cleared before the groups are written as ints, so repeated saves don't duplicate entries.
    /// </summary>
    public void SaveDataTo(ScsCanalVolume canalVolume)
    {
        canalVolume.Label = SpaceItem.SpaceLabel;
        canalVolume.Id = Id;

        canalVolume.PueCableGroups.Clear();
        foreach (var group in PueCableGroups)
        {
            canalVolume.PueCableGroups.Add((int)group);
        }

        canalVolume.VolumeSize = VolumeSize;
        canalVolume.GroomingType = GroomingType;
        canalVolume.MaxSpace = MaxSpace;
    }

    /// <summary>
    /// Only marks the cable as belonging here and records its group, and only when at least one
    /// cable of its diameter would still fit. Unlike AddCable, it adds no child and changes no
    /// counters.
    /// </summary>
    public void AddCableItem(GroomingCableItem cableItem)
    {
        if (GetAllowedCableNumber(cableItem.Cable.Db.Diameter) == 0)
        {
            return;
        }

        cableItem.VolumeLabel = VolumeLabel;
        PueCableGroups.Add(cableItem.PueGroup);
    }

    /// <summary>
    /// Zeroes both counters and removes the GroomingCableItem children so the volume can be filled
    /// again.
    /// </summary>
    public void ResetCables()
    {
        ActualCablesCount = 0;
        UsedSpace = 0;

        foreach (var cableItem in GetChildren<GroomingCableItem>())
        {
            Children.Remove(cableItem);
        }
    }

    /// <summary>
    /// Places a single cable. It is rejected on a group mismatch under the PUE method or when none
    /// fits; otherwise it is counted, attached as a child, and one cable's area is added to
    /// UsedSpace.
    /// </summary>
    public bool AddCable(GroomingCableItem cableItem, GroomingMethodEnum groomingMethod)
    {
        if (!SuitablePueGroup(cableItem, groomingMethod))
        {
            return false;
        }

        if (GetAllowedCableNumber(cableItem.Cable.Db.Diameter) == 0)
        {
            return false;
        }

        ActualCablesCount++;

        cableItem.VolumeLabel = VolumeLabel;
        Children.Add(cableItem);

        UsedSpace += GetCableSpace(cableItem.Cable.Db.Diameter);
        OnTextChanged();
        return true;
    }

    private bool SuitablePueGroup(GroomingCableItem cableItem, GroomingMethodEnum groomingMethod)
    {
        return SpaceType == GroomingSpaceTypeEnum.EMPTY ||
               groomingMethod != GroomingMethodEnum.PUE ||
               PueCableGroups.Contains(cableItem.PueGroup);
    }

    /// <summary>
    /// Places up to cableCount copies of a cable as one GroomingCableUnionItem and returns how many
    /// are still unplaced. Example: 10 requested with room for 4 adds a union of 4, raises
    /// UsedSpace by four cable areas and returns 6. With no room it returns 10 and adds nothing,
    /// and a non-positive count returns 0.
    /// </summary>
    public int AddCable(ScsSegmentCable cable, int cableCount)
    {
        if (cableCount <= 0)
        {
            return 0;
        }

        var addedCable = GetAllowedCableNumber(cable.Db.Diameter);

        if (addedCable == 0)
        {
            return cableCount;
        }

        addedCable = Math.Min(cableCount, addedCable);

        ActualCablesCount = ActualCablesCount + addedCable;

        var cableItem = new GroomingCableUnionItem(cable)
        {
            CableCount = addedCable,
            VolumeLabel = VolumeLabel
        };

        Children.Add(cableItem);

        UsedSpace += GetCableSpace(cable.Db.Diameter) * addedCable;
        OnTextChanged();

        return cableCount - addedCable;
    }

    #region Контроль заполнения

    public int ActualCablesCount { get; private set; }
    public double UsedSpace { get; private set; }

    /// <summary>
    /// Area, or length for a linear space, that one cable takes. Multi-layer counts a d×d square in
    /// any shape. Single layer reserves a strip of full height H in a rectangle, 2d wide with gaps
    /// and d wide without; in a linear space the same widths are lengths. Example: d = 10 and H =
    /// 50 without gaps in a rectangle give 500. An EMPTY space is treated as multi-layer.
    /// </summary>
    private double GetCableSpace(double diameter)
    {
        var cableGroomingType = SpaceType == GroomingSpaceTypeEnum.EMPTY
            ? CableGroomingTypeEnum.MULTI_LAYER
            : GroomingType;
        switch (cableGroomingType)
        {
            case CableGroomingTypeEnum.SINGLE_LAYER_SAME_DIAMETER:
            {
                switch (SpaceType)
                {
                    case GroomingSpaceTypeEnum.RECT:
                        return 2 * diameter * H;
                    case GroomingSpaceTypeEnum.LINEAR:
                        return 2 * diameter;
                }

                break;
            }
            case CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE:
            {
                switch (SpaceType)
                {
                    case GroomingSpaceTypeEnum.RECT:
                        return diameter * H;
                    case GroomingSpaceTypeEnum.LINEAR:
                        return diameter;
                }

                break;
            }
            case CableGroomingTypeEnum.MULTI_LAYER:
                return diameter * diameter;
        }

        // A single-layer type in a circular space ends here, although GroomingType never
        // gives single layer for a circle.
        throw new Exception(WireCommonLocalizationDictionary.GROOMING_INVALID_GRID_TYPE_ERROR.GetLocalizedString());
    }

    /// <summary>
    /// Number of cables of this diameter that can still be added; EMPTY spaces have no limit, and a
    /// non-positive diameter is treated as 1. Example: a 100×50 rectangle with MaxSpace 40 has 2000
    /// free before any cable, and multi-layer d = 10 takes 100, so 20 fit. With a space limit of 15
    /// and 12 cables placed, the result is 3.
    /// </summary>
    private int GetAllowedCableNumber(double diameter)
    {
        if (SpaceType == GroomingSpaceTypeEnum.EMPTY)
        {
            return int.MaxValue;
        }

        if (diameter <= 0)
        {
            diameter = 1;
        }

        if (!IsCableFitByDiameterAndSpaceSizes(diameter))
        {
            return 0;
        }

        var cableSpace = GetCableSpace(diameter);
        var allowed = (int)(FreeSpace / cableSpace);

        // A non-positive RestrictCablesCount means there is no count limit.
        if (SpaceItem.RestrictCablesCount <= 0)
        {
            return allowed;
        }

        var maxByRestrict = SpaceItem.RestrictCablesCount - ActualCablesCount;
        if (maxByRestrict <= 0)
        {
            return 0;
        }

        return (allowed <= maxByRestrict) ? allowed : maxByRestrict;
    }

    /// <summary>
    /// Area allowed by the MaxSpace percentage minus the area already used.
    /// </summary>
    private double FreeSpace => SpaceS * MaxSpace / 100 - UsedSpace;

    /// <summary>
    /// Rounded percent of the full volume area that is used, measured against the whole area and
    /// not the MaxSpace cap. It is 0 when the area is 0, which avoids a division by zero.
    /// </summary>
    [PropertyOrder(103)]
    [Property(
        Text = WireCommonLocalizationDictionary.GROOMING_VOLUME_FILL_VALUE,
        Category = WireCommonLocalizationDictionary.PUE_GROUP_CABLE_TYPE,
        ReadOnly = true
    )]
    public double FillCoef => SpaceS > 0 ? Math.Round(UsedSpace / SpaceS * 100) : 0.0;

    /// <summary>
    /// Unlike VolumeSize, an out-of-range value is not ignored but stored as 0, which leaves no
    /// free space. The getter also reports 0 for any out-of-range stored value.
    /// </summary>
    [PropertyOrder(104)]
    [Property(
        Text = WireCommonLocalizationDictionary.GROOMING_MAX_SPACE,
        Category = WireCommonLocalizationDictionary.PUE_GROUP_CABLE_TYPE,
        HasResetMenuItem = true
    )]
    public double MaxSpace
    {
        get
        {
            if (_maxSpace < 0 || _maxSpace > 100)
            {
                return 0;
            }

            return _maxSpace;
        }
        set
        {
            if (value < 0 || value > 100)
            {
                _maxSpace = 0;
            }
            else
            {
                _maxSpace = value;
            }
        }
    }

    /// <summary>
    /// The space width scaled by VolumeSize, e.g. 200 at 50% gives 100. Height and diameter below
    /// are not scaled.
    /// </summary>
    [PropertyOrder(100)]
    [Property(
        Text = PlatformLocalizationDictionary.WIDTH,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_PLACEMENT,
        ReadOnly = true
    )]
    [DynamicPropertyFilter(typeof(SpaceTypeRectOrLinear))]
    public double W => SpaceItem.W * VolumeSize / 100;

    [PropertyOrder(101)]
    [DynamicPropertyFilter(typeof(SpaceTypeRect))]
    [Property(
        Text = PlatformLocalizationDictionary.HEIGHT,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_PLACEMENT,
        ReadOnly = true
    )]
    public double H => SpaceItem.H;

    [PropertyOrder(100)]
    [DynamicPropertyFilter(typeof(SpaceTypeCircle))]
    [Property(
        Text = CadToolwareLocalizationDictionary.PARAM_D,
        Category = PlatformLocalizationDictionary.BASE_PROPERTY_CATEGORY_PLACEMENT,
        ReadOnly = true
    )]
    public double D => SpaceItem.D;

    /// <summary>
    /// A rectangle needs the diameter within both width and height, a circle within its diameter,
    /// and a line within its length; EMPTY always fits.
    /// </summary>
    private bool IsCableFitByDiameterAndSpaceSizes(double diameter)
    {
        switch (SpaceType)
        {
            case GroomingSpaceTypeEnum.RECT:
                return W >= diameter && H >= diameter;
            case GroomingSpaceTypeEnum.CIRCLE:
                return D >= diameter;
            case GroomingSpaceTypeEnum.LINEAR:
                return W >= diameter;
            case GroomingSpaceTypeEnum.EMPTY:
                return true;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }


    /// <summary>
    /// RECT gives W·H, CIRCLE gives πD²/4 (D = 20 gives about 314.16), LINEAR gives the length W,
    /// and EMPTY gives 0.
    /// </summary>
    private double SpaceS
    {
        get
        {
            switch (SpaceType)
            {
                case GroomingSpaceTypeEnum.RECT:
                    return W * H;
                case GroomingSpaceTypeEnum.CIRCLE:
                    return Math.PI * D * D / 4;
                case GroomingSpaceTypeEnum.LINEAR:
                    return W;
                case GroomingSpaceTypeEnum.EMPTY:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    #endregion

    public IEnumerable<IGroomingCableItem> Cables => Children.OfType<IGroomingCableItem>();

    /// <summary>
    /// Gives "&lt;space label&gt;-&lt;child id&gt;" when the parent is a space.
    /// </summary>
    public override string ToString()
    {
        if (Parent is GroomingSpaceItem space)
        {
            return $"{space.SpaceLabel}-{ChildId}";
        }

        return base.ToString();
    }

    /// <summary>
    /// The identity pairs the space with Id, not with ChildId.
    /// </summary>
    public IGroomingItemId GetGroomingItemId()
    {
        return new GroomingVolumeId(SpaceItem, Id);
    }

    public IEnumerable<IGroomingCableItem> GetSpaceCables()
    {
        return GetChildren<IGroomingCableItem>();
    }

    /// <summary>
    /// EMPTY spaces accept every group. An empty group set is claimed by the first group asked for,
    /// as a side effect, so later calls accept only groups already in the set.
    /// </summary>
    public bool DoSupportSinglePueGroup(PueCableGroupEnum grId)
    {
        if (SpaceType == GroomingSpaceTypeEnum.EMPTY)
        {
            return true;
        }

        if (PueCableGroups.IsEmpty())
        {
            PueCableGroups.Add(grId);
            return true;
        }

        return PueCableGroups.Contains(grId);
    }
}
