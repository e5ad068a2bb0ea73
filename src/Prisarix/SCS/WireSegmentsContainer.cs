/*
 * Keeps the cables routed through one owning net object and builds the lists that note fields
 * show. Cables enter through AppendCable, which merges a request into a matching entry of
 * RouteCables or adds a new one; Reset only marks entries of one kind, while the Clear overloads
 * take entries out of the list. The getters filter RouteCables by application type and segment
 * index and then do one of three things: return the entries, split electrical bundles into
 * single-cable copies, or sum counts into groups keyed by DbId and cable type. Manually added
 * cables live apart in UserCables, matched on type, connection, master id and out id. The owner
 * must also be an INetObject, because Net and every cable built here cast to it.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Prisarix.SCS
{
    /// <summary>
    /// Base for VerticalWireSegmentsContainer, whose down properties reuse the protected helpers
    /// with a segment index other than 0.
    /// </summary>
    public class WireSegmentsContainer
    {
        /// <summary>
        /// Kept for the life of the container and cast to INetObject wherever a net or a new cable
        /// is needed; that explicit cast throws InvalidCastException if the owner is not one.
        /// </summary>
        private readonly Prisarix.Acad.IAcadObject _ownerObj;

        public List<ScsCustomUserCable> UserCables { get; } = new List<ScsCustomUserCable>();
        /// <summary>
        /// Main store of routed cables; AppendCable, Reset and the Clear overloads change it, and
        /// every segment getter reads it live.
        /// </summary>
        public List<ScsSegmentCable> RouteCables { get; } = new List<ScsSegmentCable>();
        public List<ScsCanalVolume> CanalVolumes { get; } = new List<ScsCanalVolume>();
        public List<ScsCanalSpace> CanalSpaces { get; } = new List<ScsCanalSpace>();

        /// <summary>
        /// Read through the owner each time, so it follows the owner's current net.
        /// </summary>
        public IAcadNet Net { get => ((INetObject)_ownerObj).Net; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ownerObj"></param>
        public WireSegmentsContainer(Prisarix.Acad.IAcadObject ownerObj)
        {
            // Rejects a null owner at once, since every later member depends on it.
            ThrowIf.Argument.IsNull(ownerObj, nameof(ownerObj));
            _ownerObj = ownerObj;
        }

        /// <summary>
        /// Сброс информации о кабелях
        /// </summary>
        public void Reset(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            // Matching entries are flagged through MarkRemove and stay in RouteCables; nothing is
            // removed here.
            foreach (ScsSegmentCable cable in RouteCables)
            {
                if (cable.AppType == appType && cable.ConnectionType == conType)
                {
                    cable.MarkRemove();
                }
            }
        }

        /// <summary>
        /// Сброс информации о кабелях
        /// </summary>
        public void Clear(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            // ToList copies the matches first, because removing from RouteCables while enumerating
            // it directly would throw InvalidOperationException.
            foreach (ScsSegmentCable cable in RouteCables.Where(cable => cable.AppType == appType && cable.ConnectionType == conType).ToList())
                RouteCables.Remove(cable);
        }

        /// <summary>
        /// Очистка пустых ссылок на кабель
        /// </summary>
        public bool Clear()
        {
            // Returns true when any remaining cable reports a change through CheckModify; entries
            // with CableCount 0 are dropped and never checked.
            bool needRepaint = false;
            List<ScsSegmentCable> forRemove = new List<ScsSegmentCable>();
            foreach (ScsSegmentCable cable in RouteCables)
            {
                if (cable.CableCount == 0)
                {
                    forRemove.Add(cable);
                }
                else
                {
                    // The non-short-circuit |= still calls CheckModify on every later cable after
                    // one has returned true.
                    needRepaint |= cable.CheckModify();
                }
            }

            // Removal waits until the scan ends so that the foreach over RouteCables is not
            // invalidated.
            foreach (ScsSegmentCable cable in forRemove)
                RouteCables.Remove(cable);

            return needRepaint;
        }

        /// <summary>
        /// Добавляет кабель к указанному сегменту
        /// </summary>
        /// <param name="cableSettings"></param>
        /// <returns></returns>
        public ScsSegmentCable AppendCable(CableSettings cableSettings)
        {
            ThrowIf.Argument.IsNull(cableSettings, nameof(cableSettings));

            // Looks for an entry with the same kind, segment, ends, DbId and db cable type. Return
            // cables never match, so each return-cable request adds a new entry.
            ScsSegmentCable cable = GetRouteCable(cableSettings, cableSettings.Cable);
            if (cable == null)
            {
                cable = new ScsSegmentCable((INetObject)_ownerObj)
                {
                    AppType = cableSettings.AppType,
                    ConnectionType = cableSettings.ConType,
                    CableCount = cableSettings.CableCount,
                    SegId = cableSettings.SegId,
                    DbId = cableSettings.Cable.DbId,
                    IsDoMarking = cableSettings.IsAutoMarking,
                    Marking = cableSettings.CabelMarking,
                    MasterIdRef = { AcId = cableSettings.MasterId },
                    OutIdRef = { AcId = cableSettings.OutId },
                    IsReturnCable = cableSettings.IsReturnCable,
                };
                RouteCables.Add(cable);
            }
            else if (cable.CableCount == 0)
            {
                cable.CableCount = cableSettings.CableCount;
            }
            else
            {
                cable.CableCount += cableSettings.CableCount;
            }

            return cable;
        }

        /// <summary>
        /// Добавление кабеля вручную
        /// </summary>
        public void AppendUserCable(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            // A second request with the same four values is ignored, so UserCables holds no
            // duplicates of that key.
            if (GetUserCable(appType, conType, masterId, outId) != null)
                return;

            ScsCustomUserCable usegment = CreateNewUserSegment(appType, conType, masterId, outId);
            UserCables.Add(usegment);
        }

        private ScsCustomUserCable CreateNewUserSegment(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            var usegment = new ScsCustomUserCable((INetObject)_ownerObj)
            {
                AppType = appType,
                ConnectionType = conType,
                MasterIdRef = { AcId = masterId },
                OutIdRef = { AcId = outId },
            };
            return usegment;
        }

        /// <summary>
        /// Linear scan that returns the first match, or null when there is none; GlobalId values
        /// are compared with ==.
        /// </summary>
        public ScsCustomUserCable GetUserCable(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            foreach (var item in UserCables)
            {
                if (item.AppType == appType && item.ConnectionType == conType && item.MasterIdRef.AcId == masterId && item.OutIdRef.AcId == outId)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when no matching user cable exists.
        /// </summary>
        public void RemoveUserCable(Prisarix.Studio.ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            var usr = GetUserCable(appType, conType, masterId, outId);
            if (usr != null)
            {
                UserCables.Remove(usr);
            }
        }

        /// <summary>
        /// Получить самый первый сегмент
        /// </summary>
        /// <param name="cableSettings"></param>
        /// <param name="dbCable"></param>
        /// <returns></returns>
        private ScsSegmentCable GetRouteCable(CableSettings cableSettings, IDbCable dbCable)
        {
            // The runtime type of the db cable is part of the key, so equal DbId values from
            // different db cable classes stay separate entries.
            var dbIdType = dbCable.GetType();
            foreach (ScsSegmentCable segment in RouteCables)
            {
                // Any differing field, or the return-cable flag on either side, skips the entry;
                // the first entry that passes all checks is returned.
                if (segment.AppType != cableSettings.AppType
                    || segment.ConnectionType != cableSettings.ConType
                    || segment.SegId != cableSettings.SegId
                    || segment.MasterIdRef.AcId != cableSettings.MasterId
                    || segment.OutIdRef.AcId != cableSettings.OutId
                    || segment.IsReturnCable || cableSettings.IsReturnCable
                    || segment.DbId != dbCable.DbId
                    || segment.DbIdType != dbIdType)
                    continue;

                return segment;
            }
            return null;
        }

        #region Родовые свойства
        /// <summary>
        /// Все сегменты проложенных кабелей
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.AllSegmentsText)]
        public virtual List<ScsSegmentCable> AllSegments
        {
            // Segment 0 of every kind, with electrical bundles split into single cables.
            get { return GetAllSegmentCables(0, true); }
        }

        /// <summary>
        /// Все сегменты проложенных кабелей
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.AllSegmentsGroupedByDbIdText)]
        public virtual List<ScsSegmentCable> AllSegmentsGroupedByDbId
        {
            get { return GetSegmentsCollapsed(0, null); }
        }

        /// <summary>
        /// Every route cable gets the owner's net before the index test, even cables at other
        /// segments. With toSingleCables set, an electrical entry of count 3 yields three copies
        /// with markings for numbers 0, 1 and 2. Entries of other kinds, and electrical ones of
        /// count 1 or less, are added as they are, so the list can mix stored entries and fresh
        /// copies.
        /// </summary>
        public List<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            foreach (ScsSegmentCable cable in RouteCables)
            {
                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId == index)
                {
                    if (toSingleCables && cable.CableCount > 1
                        && cable.AppType == Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL)
                    {
                        segments.AddRange(ToSingleCables(cable));
                    }
                    else
                    {
                        segments.Add(cable);
                    }
                }
            }
            return segments;
        }

        /// <summary>
        /// Lazy iterator: each enumeration builds new cables that are not added to RouteCables, so
        /// edits to them do not reach the stored entry. The copies do not get SetNet here.
        /// </summary>
        private IEnumerable<ScsSegmentCable> ToSingleCables(ScsSegmentCable originalCable)
        {
            for (int i = 0; i < originalCable.CableCount; i++)
            {
                ScsSegmentCable single = new ScsSegmentCable((INetObject)_ownerObj)
                {
                    AppType = originalCable.AppType,
                    ConnectionType = originalCable.ConnectionType,
                    CableCount = 1,
                    SegId = originalCable.SegId,
                    DbId = originalCable.DbId,
                    IsDoMarking = originalCable.IsDoMarking,
                    Marking = originalCable.GetMarkingByCableNumber(i),
                    MasterIdRef = { AcId = originalCable.MasterIdRef.AcId },
                    OutIdRef = { AcId = originalCable.OutIdRef.AcId },
                    IsReturnCable = originalCable.IsReturnCable,
                };
                yield return single;
            }
        }

        /// <summary>
        /// Все сегменты электрического соединения
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsText)]
        public virtual List<ScsSegmentCable> ElSegments
        {
            get { return GetElSegmentCables(0); }
        }

        /// <summary>
        /// Unlike GetAllSegmentCables, this always splits electrical bundles, so counts above 1
        /// never appear in the result.
        /// </summary>
        protected List<ScsSegmentCable> GetElSegmentCables(int index)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            foreach (ScsSegmentCable cable in RouteCables)
            {
                if (cable.AppType != Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL)
                    continue;


                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId != index)
                    continue;

                if (cable.CableCount > 1 && cable.AppType == Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL)
                {
                    segments.AddRange(ToSingleCables(cable));
                }
                else
                {
                    segments.Add(cable);
                }
            }
            return segments;
        }

        /// <summary>
        /// Все силовые сегменты электрического соединения
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsPowerText)]
        public virtual List<ScsSegmentCable> ElSegmentsPower
        {
            get { return GetElSegmentPowerCables(0); }
        }

        protected List<ScsSegmentCable> GetElSegmentPowerCables(int index)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            // Uses the electrical cables of the given segment, with bundles already split, so the
            // result lists single cables.
            foreach (ScsSegmentCable cable in GetElSegmentCables(index))
            {
                if (cable.AppType != Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL || cable.ConnectionType != CableTypeEnum.POWER)
                    continue;

                // For split copies, this call is where they first receive the owner's net.
                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId != index)
                    continue;

                segments.Add(cable);
            }
            return segments;
        }

        /// <summary>
        /// Все сегменты управления электрического соединения
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ElSegmentsControlText)]
        public virtual List<ScsSegmentCable> ElSegmentsControl
        {
            get { return GetElSegmentControlCables(0); }
        }

        protected List<ScsSegmentCable> GetElSegmentControlCables(int index)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            // Same source as the power list: the given segment, already split into single cables.
            foreach (ScsSegmentCable cable in GetElSegmentCables(index))
            {
                if (cable.AppType != Prisarix.Studio.ApplicationTypeEnum.ELECTRICAL || cable.ConnectionType != CableTypeEnum.CONTROL)
                    continue;


                // As in the power list, split copies receive the owner's net here.
                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId != index)
                    continue;

                segments.Add(cable);
            }
            return segments;
        }

        /// <summary>
        /// Все сегменты СКС
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ScsSegmentsText)]
        public virtual List<ScsSegmentCable> ScsSegments
        {
            get { return GetScsSegmentCables(0); }
        }

        /// <summary>
        /// SITESC entries at the given segment are returned as stored, with no splitting, so one
        /// entry can stand for several cables.
        /// </summary>
        protected List<ScsSegmentCable> GetScsSegmentCables(int index)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            foreach (var cable in RouteCables)
            {
                if (cable.AppType != Prisarix.Studio.ApplicationTypeEnum.SITESC)
                    continue;


                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId != index)
                    continue;

                segments.Add(cable);
            }
            return segments;
        }

        /// <summary>
        /// Все сегменты ОПС
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsText)]
        public virtual List<ScsSegmentCable> OpsSegments
        {
            get { return GetOpsSegmentCables(0); }
        }

        /// <summary>
        /// OPS entries are likewise returned unsplit.
        /// </summary>
        protected List<ScsSegmentCable> GetOpsSegmentCables(int index)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            foreach (var cable in RouteCables)
            {
                if (cable.AppType != Prisarix.Studio.ApplicationTypeEnum.OPS)
                    continue;

                cable.SetNet(((INetObject)_ownerObj).Net);
                if (cable.SegId != index)
                    continue;

                segments.Add(cable);
            }

            return segments;
        }

        /// <summary>
        /// Все сегменты ОПС, сгруппированные по типу кабеля
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.OpsSegmentsCollapsedText)]
        public virtual List<ScsSegmentCable> OpsSegmentsCollapsed
        {
            get
            { 
                return GetSegmentsCollapsed(0, Prisarix.Studio.ApplicationTypeEnum.OPS); 
            }

        }

        /// <summary>
        /// Sums CableCount into fresh group cables, one per DbId and CableType pair; a null type
        /// means every application type. Two OPS cables with one DbId and CableType at segment 0,
        /// with counts 2 and 3, give one group of 5. AppType and ConnectionType are not part of the
        /// key, so with null a group keeps the values of the first cable that created it.
        /// </summary>
        protected List<ScsSegmentCable> GetSegmentsCollapsed(int index, Prisarix.Studio.ApplicationTypeEnum? applicationType)
        {
            List<ScsSegmentCable> segments = new List<ScsSegmentCable>();
            foreach (ScsSegmentCable cable in RouteCables)
            {
                cable.SetNet(((INetObject)_ownerObj).Net);
                if (applicationType == null || cable.AppType == applicationType)
                {
                    cable.SetNet(((INetObject)_ownerObj).Net);
                    if (cable.SegId == index)
                        GetGroupCableByDbId(segments, cable, ((INetObject)_ownerObj).Net).CableCount += cable.CableCount;
                }
            }
            return segments;
        }

        /// <summary>
        /// Returns an existing group with the same DbId and CableType, or adds a new one with count
        /// 0 so that the caller's += sets its total.
        /// </summary>
        private ScsSegmentCable GetGroupCableByDbId(ICollection<ScsSegmentCable> segments, ScsSegmentCable cable, IAcadNet net)
        {
            foreach (var item in segments)
            {
                if (cable.DbId == item.DbId && cable.CableType == item.CableType)
                    return item;
            }

            ScsSegmentCable group = new ScsSegmentCable((INetObject)_ownerObj);
            group.SetNet(net);
            group.CableType = cable.CableType;
            group.ConnectionType = cable.ConnectionType;
            group.AppType = cable.AppType;
            group.DbId = cable.DbId;
            group.CableCount = 0;
            segments.Add(group);
            return group;
        }

        #endregion

        #region Вычислелимые свойства
        public string CableTooltip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                bool first = true;
                // Reads segment 0 without splitting, giving one line per stored entry.
                foreach (var seg in GetAllSegmentCables(0, false))
                {
                    // A line break goes only between entries, so there is no trailing newline, and
                    // when segment 0 has no entries the result is an empty string.
                    if (!first)
                        sb.AppendLine();

                    first = false;

                    string mdevice = seg.MasterName;
                    if (!string.IsNullOrEmpty(mdevice))
                    {
                        sb.Append(mdevice);
                        sb.Append(": ");
                    }
                    // A count above 1 prints as count x name, such as 3xName, while a count of 1
                    // or less prints the name alone. Either form is prefixed by the master name
                    // and a colon when that name is not empty.
                    if (seg.CableCount > 1)
                        sb.AppendFormat("{0}x{1}", seg.CableCount, seg.Db.DbName);
                    else
                        sb.AppendFormat("{0}", seg.Db.DbName);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Кабельный канал, к которому относится сегмент
        /// </summary>
        public ScsCanal Canal { get { return _ownerObj.GetChild<ScsCanal>(); } }

        #endregion
    }
}
