/*
 * Gives a vertical cable run two ends. The inherited properties read segment 0, and they are
 * re-declared only to carry "up" note text. Each added "down" property passes the highest SegId
 * found among the matching route cables to the same base helper that the matching up property
 * uses. The down properties compute that maximum on every read, so they follow whatever
 * RouteCables holds at that moment. When no matching cable is present they throw instead of
 * returning an empty list.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
    /// <summary>
    /// Adds no state of its own; every list is built on demand from the base class's RouteCables.
    /// </summary>
    public sealed class VerticalWireSegmentsContainer : WireSegmentsContainer
    {
        /// <summary>
        /// The override returns exactly the base value; it exists so the NoteField text labels
        /// segment 0 as the upper end.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.AllSegmentsUpText)]
        public override List<ScsSegmentCable> AllSegments => base.AllSegments;

        [NoteField(Text = WireCommonLocalizationDictionary.AllDownSegmentsText)]
        public List<ScsSegmentCable> AllDownSegments
        {
            // The maximum is taken over route cables of every kind. If electrical cables reach
            // SegId 2 and SCS cables only SegId 1, the list holds just the segment 2 cables, with
            // electrical bundles split as in the base.
            get { return GetAllSegmentCables(RouteCables.Max(c => c.SegId), true); }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.AllSegmentsGroupedByDbIdUpText)]
        public override List<ScsSegmentCable> AllSegmentsGroupedByDbId => base.AllSegmentsGroupedByDbId;

        [NoteField(Text = WireCommonLocalizationDictionary.AllDownSegmentsGroupedByDbIdText)]
        public List<ScsSegmentCable> AllDownSegmentsGroupedByDbId
        {
            // Passing null groups all application types together, by DbId and cable type, at the
            // highest segment found among all route cables.
            get { return GetSegmentsCollapsed(RouteCables.Max(c => c.SegId), null); }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsUpText)]
        public override List<ScsSegmentCable> ElSegments => base.ElSegments;

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsDownText)]
        public List<ScsSegmentCable> ElDouwnSegments
        {
            get
            {
                // Only electrical cables decide the maximum here, so a higher segment used by
                // another kind does not move the electrical lower end; Max throws if no electrical
                // cable exists.
                return GetElSegmentCables(
                    RouteCables.Where(c => c.AppType.Equals(Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL)).Max(c => c.SegId));
            }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsPowerUpText)]
        public override List<ScsSegmentCable> ElSegmentsPower => base.ElSegmentsPower;

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsPowerDownText)]
        public List<ScsSegmentCable> ElDownSegmentsPower
        {
            get
            {
                // The highest SegId is searched among the electrical power route cables, and Max
                // throws when none exists.
                return GetElSegmentPowerCables(RouteCables
                                                            .Where(c => c.AppType.Equals(Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL) && c.ConnectionType.Equals(CableTypeEnum.POWER))
                                                            .Max(c => c.SegId));
            }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsControlUpText)]
        public override List<ScsSegmentCable> ElSegmentsControl => base.ElSegmentsControl;

        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsControlDownText)]
        public List<ScsSegmentCable> ElDownSegmentsControl
        {
            // The highest SegId is searched among the electrical control route cables, and Max
            // throws when none exists.
            get { return GetElSegmentControlCables(RouteCables.Where(c => c.AppType == Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL && c.ConnectionType == CableTypeEnum.CONTROL).Max(c => c.SegId)); }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.ScsSegmentsUpText)]
        public override List<ScsSegmentCable> ScsSegments => base.ScsSegments;

        [NoteField(Text = WireCommonLocalizationDictionary.ScsSegmentsDownText)]
        public List<ScsSegmentCable> ScsDownSegments
        {
            // The top segment is found among SITESC cables only, and those cables come back
            // unsplit.
            get { return GetScsSegmentCables(RouteCables.Where(c => c.AppType == Prisarix.Studio.ApplicationTypeEnum.SITESC).Max(c => c.SegId)); }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsUpText)]
        public override List<ScsSegmentCable> OpsSegments => base.OpsSegments;

        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsDownText)]
        public List<ScsSegmentCable> OpsDownSegments
        {
            get { return GetOpsSegmentCables(RouteCables.Where(c => c.AppType == Prisarix.Studio.ApplicationTypeEnum.OPS).Max(c => c.SegId)); }
        }

        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsUpCollapsedText)]
        public override List<ScsSegmentCable> OpsSegmentsCollapsed => base.OpsSegmentsCollapsed;

        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsDownCollapsedText)]
        public List<ScsSegmentCable> OpsDownSegmentsCollapsed
        {
            get
            {
                // The OPS filter applies twice: once to find the highest OPS segment and again
                // inside the grouping, so only OPS cables at that segment are summed.
                return GetSegmentsCollapsed(
                    RouteCables.Where(c => c.AppType == Prisarix.Studio.ApplicationTypeEnum.OPS).Max(c => c.SegId),
                    Prisarix.Studio.ApplicationTypeEnum.OPS);
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ownerObj"></param>
        public VerticalWireSegmentsContainer(Prisarix.Acad.IAcadObject ownerObj) : base(ownerObj) { }
    }
}
