/*
 * Defines an obsolete vertical stand object for a rise that goes both up and down. Its constructor
 * wires up the names cache, the localized title, the slave flag and the wire segment container.
 * Load converts the stand with VerticalStandType.UpDown once the base load is done. PostName keeps
 * its own backing field and reports each new value to the shared names cache. The cable and canal
 * lists come from the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Module;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Obsolete]
    [UgoType(2019, Text = WireCommonLocalizationDictionary.RisingUpAndDown, Version = ScsTraceUpDown.Version, IsVisibleInUgoEditor = false)]
    public sealed class ScsTraceUpDown : AcadVerticalStand, IWcPostObject
    {
        /// <summary>
        /// Supplies the version given to the UgoType attribute for this type.
        /// </summary>
        public const int Version = 13;
        private string _postName = string.Empty;
        /// <summary>
        /// Shared cache resolved at construction; it collects every name that PostName is set to.
        /// </summary>
        private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;

        public ScsTraceUpDown(IAcadNet net) : base(net)
        {
            // Resolved first so that later code in the constructor, and any PostName assignment,
            // finds it set.
            _verticalStructureNamesCache = CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>();
            ((AcadObject)this).TitleName = WireCommonLocalizationDictionary.RisingUpAndDownTitle.GetLocalizedString();
            IsSlave = true;
            // The container takes this stand as its argument; the four list properties read
            // through it.
            WireSegmentContainer = new WireSegmentsContainer(this);
        }

        [UgoProperty]
        public ScsCableVolumeAttachment CableVolumeAttachment { get; set; } = new ScsCableVolumeAttachment();

        public override Type VerticalStructSegmentType
            => typeof(ScsVerticalStructSegment);

        public override Type VerticalStructCuttingSegmentType
            => typeof(VerticalStructCuttingSegment);

        public override void Load()
        {
            // The conversion needs the state restored by the base load, so the base load runs
            // first.
            base.Load();
            ScsVerticalStandConverter.Instance.Convert(this, VerticalStandType.UpDown);
        }

        [PropertyOrder(101)]
        [UgoProperty]
        [Property(
          Text = PlatformLocalizationDictionary.ValueName,
          Category = PlatformLocalizationDictionary.AdditionalDataCategory)]
        [TypeConverter(typeof(VerticalStructureNamesConverter))]
        public override string PostName
        {
            get => _postName;
            set
            {
                // Kept in the backing field exactly as passed, with no validation.
                _postName = value;
                // Runs on each assignment, so setting the same name twice calls Add twice.
                _verticalStructureNamesCache.Add(value);
            }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.WiresContained)]
        public WireSegmentsContainer WireSegmentContainer { get; }

        /// <summary>
        /// Like the next three list properties, this returns the container's list rather than its
        /// own copy.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.ReadOnlyCollection, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables => WireSegmentContainer.UserCables;

        [UgoProperty(PrpType = PropertyType.ReadOnlyCollection, ItemType = typeof(ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes => WireSegmentContainer.CanalVolumes;

        [UgoProperty(PrpType = PropertyType.ReadOnlyCollection, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces => WireSegmentContainer.CanalSpaces;

        [UgoProperty(PrpType = PropertyType.ReadOnlyCollection, ItemType = typeof(ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables => WireSegmentContainer.RouteCables;
    }
}
