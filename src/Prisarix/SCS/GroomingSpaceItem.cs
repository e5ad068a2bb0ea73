/*
 * Models one cross-section of a canal as a tree node whose children are GroomingVolumeItem
 * objects. The volumes share the section by percentage, through VolumeSize. SpaceType together
 * with D, W and H gives the area SpaceS, and the volumes' summed UsedSpace against that area gives
 * the fill percentage. AddNewVolume creates a volume, numbers it, gives it the remaining
 * percentage and renumbers positions. AddVolume restores a volume from a stored ScsCanalVolume
 * without renumbering. The class also answers cable queries across all volumes: collecting cables,
 * checking PUE groups and finding a return cable with the same endpoints.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.PropertyVisible.PropertyVisible;
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.SCS
{

    public class GroomingSpaceItem : ItemComposite, ISpaceType, IGroomingItemIdProvider
    {
        /// <summary>
        /// Backing field for SpaceName. The setter mirrors it into Text so the tree caption follows
        /// the name.
        /// </summary>
        private string _spaceName;

        [PropertyOrder(102)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.IsHavePartitions, Category = PlatformLocalizationDictionary.General)]
        public bool IsHavePartitions { get; set; } = true;

        public string SpaceLabel { get; set; } = string.Empty;

        public GroomingSpaceItem(GroomingSpaceTypeEnum spaceType, double maxSpace)
        {
            // An EMPTY space is marked as impossible to groom, with red text and a matching
            // caption and label.
            if (spaceType == GroomingSpaceTypeEnum.EMPTY)
            {
                TextColor = CwColors.Red;
                Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CantGroomingLabel.GetLocalizedString();
                SpaceLabel = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CantGroomingLabel.GetLocalizedString();
            }
            // MaxSpace and SpaceType are assigned before AddNewVolume, because the new volume
            // copies MaxSpace. The constructor therefore always leaves exactly one volume.
            MaxSpace = maxSpace;
            SpaceType = spaceType;
            IsCategorized = true;
            AddNewVolume();
        }

        #region Функции

        public void ResetCables()
        {
            // Delegates to each volume. The space itself holds no cable list.
            Volumes.ForEach(v =>
                {
                    v.ResetCables();
                });
        }

        #endregion

        #region Свойства

        [Property(Visible = false)]
        public GroomingSpaceTypeEnum SpaceType { get; set; }

        public override IEnumerable<Enum> Images
        {
            get
            {
                // This default image is kept for any enum value the switch does not list.
                var img = Prisarix.ObjectLib.WireCommon.Db.Images.space_links_closed;
                switch (SpaceType)
                {
                    case GroomingSpaceTypeEnum.RECT:
                        img = Prisarix.ObjectLib.WireCommon.Db.Images.rectangle_corner;
                        break;
                    case GroomingSpaceTypeEnum.CIRCLE:
                        img = Prisarix.ObjectLib.WireCommon.Db.Images.circle;
                        break;
                    case GroomingSpaceTypeEnum.LINEAR:
                        img = Prisarix.ObjectLib.WireCommon.Db.Images.vector_right;
                        break;
                    case GroomingSpaceTypeEnum.EMPTY:
                        img = ObjectLib.WireCommon.Db.Images.space_links_closed;
                        break;
                }
                return new List<Enum> { img };
            }
        }


        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.SpaceName, ReadOnly = true, Category = PlatformLocalizationDictionary.General)]
        public string SpaceName
        {
            get => _spaceName;
            set
            {
                _spaceName = value;
                Text = value;
            }
        }

        public string PlainName { get; set; }

        #region IGroomingSpace

        public double SpaceS
        {
            get
            {
                // RECT gives W*H, and LINEAR gives the width alone. CIRCLE gives the disc area;
                // for example, D = 20 gives π*400/4 ≈ 314.16. EMPTY gives 0, and any other value
                // throws.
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

        [PropertyOrder(101)]
        [DynamicPropertyFilter(typeof(SpaceTypeCircleLinearRect))]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrooimgSpaceItemTextSpace, ReadOnly = true, Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrumingDataCategory)]
        public double SpaceSPrp => Math.Round(SpaceS, 2);

        /// <summary>
        /// Recomputed from the volumes on every read.
        /// </summary>
        public double UsedSpace => Volumes.Sum(v => v.UsedSpace);

        [PropertyOrder(102)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.UsedSpace, ReadOnly = true,Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrumingDataCategory)]
        public double UsedSpacePrp => Math.Round(UsedSpace, 2);

        #region Prp

        [PropertyOrder(103)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.FillCoef, ReadOnly = true, Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrumingDataCategory)]
        public double FillCoef
        {
            get
            {
                // A whole-number percentage. For example, UsedSpace 78.5 in SpaceS 314.16 gives
                // 25. A zero or negative area returns 0 instead of dividing.
                if (SpaceS > 0)
                {
                    return Math.Round(UsedSpace / SpaceS * 100);
                }
                return 0;
            }
        }
        /// <summary>
        /// Copied into every volume that AddNewVolume or AddVolume creates.
        /// </summary>
        public double MaxSpace { get; set; }

        [PropertyOrder(100)]
        [DynamicPropertyFilter(typeof(SpaceTypeCircle))]
        [Property(Text = CadToolwareLocalizationDictionary.Diameter, ReadOnly = true, Category = PlatformLocalizationDictionary.GeometricData)]
        public double D { get; set; }

        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.Width, ReadOnly = true, Category = PlatformLocalizationDictionary.GeometricData)]
        [DynamicPropertyFilter(typeof(SpaceTypeRectOrLinear))]
        public double W { get; set; }

        [PropertyOrder(101)]
        [DynamicPropertyFilter(typeof(SpaceTypeRect))]
        [Property(Text = PlatformLocalizationDictionary.Height, ReadOnly = true, Category = PlatformLocalizationDictionary.GeometricData)]
        public double H { get; set; }

        [Property(Visible = false)]
        public bool ShowGroomingType => ApplicationInformation.ApplicationType == ApplicationTypeEnum.Host;

        #endregion

        #endregion

        public int RestrictCablesCount { get; set; }
        #region IStructItem

        public int ActualCablesCount
        {
            get
            {
                // Sum of the volumes' own counts, recomputed on every read.
                return Volumes.Sum(v => v.ActualCablesCount);
            }
        }

        #endregion

        /// <summary>
        /// Rebuilt from Children on every access, in child order.
        /// </summary>
        public List<GroomingVolumeItem> Volumes { get { return GetChildren<GroomingVolumeItem>(); } }

        public GroomingVolumeItem GetFreeVolume()
        {
            // Returns the first volume whatever its fill. A new volume is created only when none
            // exist, for example after ClearVolumes.
            return Volumes.FirstOrDefault() ?? AddNewVolume();
        }

        public override bool IsVisible
        {
            get { return true; }
        }

        private int GetFreeId()
        {
            // Returns 1 when there are no children, otherwise the highest volume Id plus 1. For
            // example, Ids 1 and 4 give 5, so gaps are not reused.
            return Children.Count == 0 ? 1 : Volumes.Max(iter => iter.Id) + 1;
        }

        internal void UpdateChildId()
        {
            // ChildId is the 1-based position in child order, while Id stays as assigned.
            int count = 1;
            foreach (var v in Volumes)
            {
                v.ChildId = count++;
            }
        }

        public GroomingVolumeItem AddNewVolume()
        {
            GroomingVolumeItem volume = new GroomingVolumeItem(this)
            {
                MaxSpace = MaxSpace,
                Id = GetFreeId()
            };
            // The volume must be in Children before sizing, so that PossibleVolumeSize can exclude
            // it by reference. It then receives whatever share remains; for example, with others
            // totalling 60 it gets 40.
            Children.Add(volume);
            volume.VolumeSize = PossibleVolumeSize(volume);
            UpdateChildId();
            return volume;
        }

        /// <summary>
        /// Rebuilds a volume from stored data, keeping its Id, size and grooming type. Unlike
        /// AddNewVolume, it does not renumber ChildId.
        /// </summary>
        public void AddVolume(ScsCanalVolume volume)
        {
            Guard.ThrowIf.Argument.IsNull(volume);
            GroomingVolumeItem volumeItem = new GroomingVolumeItem(this)
            {
                MaxSpace = MaxSpace,
                Id = volume.Id,
                VolumeSize = volume.VolumeSize,
                GroomingType = volume.GroomingType,
            };
            Children.Add(volumeItem);

            // The stored MaxSpace overrides the space's value only when it is positive. Zero or
            // negative keeps the inherited one.
            if (volume.MaxSpace > 0)
            {
                volumeItem.MaxSpace = volume.MaxSpace;
            }

            foreach (int groupId in volume.PueCableGroups)
            {
                // PUE groups are stored as integers and cast back to the enum.
                volumeItem.PueCableGroups.Add((PueCableGroupEnum)groupId);
            }
        }

        public bool ContainsPueGroup(PueCableGroupEnum pueGroup)
        {
            return Volumes.Any(volume => volume.PueCableGroups.Contains(pueGroup));
        }

        internal double PossibleVolumeSize(GroomingVolumeItem volumeItem)
        {
            // Sums VolumeSize over all other volumes and returns 100 minus that. The result goes
            // negative if the others already exceed 100.
            var exceptVolumeItem = GetChildren<GroomingVolumeItem>().Except(new List<GroomingVolumeItem> { volumeItem });
            double tmp = exceptVolumeItem.Sum(vol => vol.VolumeSize);
            return 100 - tmp;
        }

        public void FinalizeGrooming()
        {
            // Only raises the text-changed notification, so bound views re-read the caption.
            OnTextChanged();
        }

        public override string ToString()
        {
            return SpaceLabel;
        }

        public IGroomingItemId GetGroomingItemId() 
        {
            // Identity rests on SpaceLabel, so spaces with equal labels produce ids from the same
            // input.
            return new GroomingSpaceId(SpaceLabel);
        }

        #endregion

        internal List<IGroomingCableItem> GetSpaceCables()
        {
            // Flattens the cables of all volumes into one new list.
            return Volumes.SelectMany(v => v.GetSpaceCables()).ToList();
        }

        public void ClearVolumes()
        {
            // Removes only volume children; any other children stay.
            Children.Remove(c => c is GroomingVolumeItem);
        }

        public bool ContainsOppositeCable(ScsSegmentCable cable)
        {
            foreach (GroomingVolumeItem volume in Volumes)
            {
                // Volumes whose SpaceType is EMPTY are skipped.
                if (volume.SpaceType != GroomingSpaceTypeEnum.EMPTY)
                {
                    if (volume.Cables.Any(volumeCable => IsOppositeCable(volumeCable, cable)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsOppositeCable(IGroomingCableItem volumeCable, ScsSegmentCable cable)
        {
            // A match needs the same master and outgoing object ids, and the stored cable must be
            // flagged as a return cable. The IsReturnCable flag of the passed cable is not
            // checked.
            if (volumeCable.Cable.MasterIdRef.AcId != cable.MasterIdRef.AcId)
            {
                return false;
            }
            if (volumeCable.Cable.OutIdRef.AcId != cable.OutIdRef.AcId)
            {
                return false;
            }
            return volumeCable.Cable.IsReturnCable;
        }

        public virtual bool AllowPueGroup(PueCableGroupEnum grId)
        {
            // The base space accepts every PUE group. Overrides may reject some.
            return true;
        }
    }
}
