/*
 * Models an abstract vertical cable trace that also acts as a port slave, a building-info markable
 * object and a spec-table root. The constructor resolves its services from a container and builds
 * a WireSegmentsContainer and a WireGroomer over the instance. The cable, canal and user-cable
 * members pass through to that container, and the grooming members pass through to the groomer.
 * DbUtility is read lazily from the net database using DbUtilityId and DbUtilityIdType, and the
 * cached value is dropped whenever the id changes. Graphics and building-model objects come from
 * each descendant vertical segment that has a canal. The helper types cover the type selector for
 * the id editor, per-segment thread containers, cable settings, part-level volume attachments and
 * the conversion of older attachment lists into them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Objects.Sets;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.CAE.Model.BoM;
using Point3d = Prisarix.Utils.Point3d.Point3d;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
    [NoteTable(Text = WireCommonLocalizationDictionary.NoteTableWires)]
    [SpecTableRoot]
    public abstract class ScsVerticalCableObject : AcadVerticalTraceObject, IScsVerticalCableObject, IPortSlave, IBuildingInfoMark, IAcadDbIdObject, IStructureCompose
    {
        /// <summary>
        /// Used only to look up the main joint in GetVerticalStructMainObjectJoints.
        /// </summary>
        private readonly IAcadNetService _acadNetService;
        /// <summary>
        /// Creates the extra element object that GenerateModelObjects appends after the segment
        /// objects.
        /// </summary>
        private readonly IElementModelCreator _elementModelCreator;
        
        /// <summary>
        /// Built over this instance in the constructor. GroomingItem, DoGrooming,
        /// GetGroomingCableGroups and CableVolumeAttachment all read through it.
        /// </summary>
        private readonly WireGroomer _groomer;

        /// <summary>
        /// Cache behind DbUtility. It is filled on first successful lookup and reset to null by the
        /// DbUtilityId setter.
        /// </summary>
        private DbUtilitySet _dbUtility;
        
        public const int Version = 12;
        
        public abstract bool IsSpec { get; set; }
        
        public abstract int DbId { get; set; }

        public abstract bool IsDoMarking { get; set; }
        
        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public virtual double SpecCount { get; set; } = 1;

        /// <summary>
        /// Both services are resolved here, before the segment container and the groomer are
        /// created with this instance as their owner. The object is marked as a slave, and content
        /// renaming is turned off.
        /// </summary>
        protected ScsVerticalCableObject(IAcadNet net, IContainer container)
            : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            _acadNetService = container.Resolve<IAcadNetService>();
            _elementModelCreator = container.Resolve<IElementModelCreator>();
            IsSlave = true;
            WireSegmentContainer = new WireSegmentsContainer(this);
            IsRenamingContent = false;

            _groomer = new WireGroomer(this);
        }
        
        /// <summary>
        /// Convenience overload that takes the container from CwPlatform.ResolveNotNull and then
        /// runs the main constructor.
        /// </summary>
        protected ScsVerticalCableObject(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }

        #region tooltip
        
        /// <summary>
        /// The extra tooltip text is the fitting list. The selection mark index is ignored.
        /// </summary>
        protected override string GetAdditionalTooltipString(int selectionMarkIndex = 0)
        {
            return GetFittingTooltip();
        }

        /// <summary>
        /// Each fitting name gets a leading newline, so the text starts with a line break. For
        /// example, fittings A and B give "\nA\nB". With no fittings the result is an empty string.
        /// </summary>
        private string GetFittingTooltip()
        {
            string fittingString = string.Empty;
            
            foreach (var fitting in FittingsInTrace)
            {
                fittingString += "\n" + fitting.Db.DbName;
            }

            return fittingString;
        }

        /// <summary>
        /// Recomputed on every read from the children of type AcadDbData, filtered by the
        /// IFittingDataObject type argument.
        /// </summary>
        private List<AcadDbData> FittingsInTrace
        {
            get
            {
                return GetChildren<AcadDbData>(typeof(IFittingDataObject));
            }
        }
        
        #endregion

        /// <summary>
        /// After the base attach, the rotation is copied from the wrapped element so the trace
        /// keeps the element's orientation.
        /// </summary>
        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);

            Rotation = wo.WoElement.Rotation;
        }

        [Markable(WireCommonLocalizationDictionary.TraceNumber)]
        public virtual string NumberInProjectMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceBuilding)]
        public string BuildingMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceFloor)]
        public string FloorMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceRoom)]
        public string RoomMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceBuildingNumber)]
        public string NumberInBuildingMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceFloorNumber)]
        public virtual string NumberInFloorMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TraceRoomNumber)]
        public string NumberInRoomMark { get; set; } = string.Empty;
        
        public Point3d Rotation { get; set; }

        /// <summary>
        /// The trace is reported as a leaf, whatever children it holds.
        /// </summary>
        public override bool IsLeafObject
        {
            get
            {
                return true;
            }
        }

        public virtual string Category
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Always -1 in this class. The setter discards the value, so assignments have no effect
        /// unless a subclass overrides both accessors.
        /// </summary>
        public virtual int RoomIndex
        {
            get 
            {
                return -1;
            }

            set
            {
            }
        }

        public virtual string SlaveName
        {
            get
            {
                return TitleName;
            }
        }

        /// <summary>
        /// When a database reference exists, the result is its DbName, or an empty string if that
        /// name is null or empty. It does not fall back to TitleName in that case. Without a
        /// reference, TitleName is used.
        /// </summary>
        public virtual string SlaveDbName
        {
            get
            {
                if (((IRefToDb)this).RefToDb != null)
                {
                    string name = ((IRefToDb)this).RefToDb?.DbName;

                    if (string.IsNullOrEmpty(name))
                        return string.Empty;

                    return name;
                }
                else
                    return TitleName;
            }
        }

        public virtual object SlaveOwner
        {
            get
            {
                return this;
            }
        }

        CwColor IPortSlave.TextColor
        {
            get
            {
                return CwColors.Black;
            }
        }

        /// <summary>
        /// False for objects that also implement ICaeSubFiderObjects, true otherwise. IsSingleSlave
        /// below follows the same rule.
        /// </summary>
        public virtual bool IsSingleOut
        {
            get
            {
                if (this is Electrica.ICaeSubFiderObjects)
                    return false;

            	return true;
            }
        }

        public virtual bool IsSingleSlave
        {
            get
            {
                if (this is Electrica.ICaeSubFiderObjects)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// For sub-feeder objects, the outs of every FiderObjects item that is an
        /// ICableSupplyObject are gathered into a new list, and other items are skipped. Otherwise
        /// the direct ScsCableOut children are returned.
        /// </summary>
        public virtual List<ScsCableOut> CabelOuts
        {
            get
            {
                if (this is Prisarix.Electrica.ICaeSubFiderObjects list)
                {
                    var result = new List<ScsCableOut>();
                    foreach (var fider in list.FiderObjects.OfType<ICableSupplyObject>())
                    {
                        result.AddRange(fider.CabelOuts);
                    }
                    return result;
                }
                else
                    return GetChildren<ScsCableOut>();
            }
        }

        /// <summary>
        /// Same split as CabelOuts, but it collects ScsCableSlave entries from the feeders or from
        /// the children.
        /// </summary>
        public virtual List<ScsCableSlave> CabelSlaves
        {
            get
            {
                if (this is Electrica.ICaeSubFiderObjects list)
                {
                    var result = new List<ScsCableSlave>();
                    foreach (var fider in list.FiderObjects.OfType<ICableSupplyObject>())
                    {
                        result.AddRange(fider.CabelSlaves);
                    }
                    return result;
                }
                else
                    return GetChildren<ScsCableSlave>();
            }
        }

        public virtual bool IsTrainMaster
        {
            get 
            {
                return true; 
            }
        }

        /// <summary>
        /// The cable id is not used. The trace itself is returned as the device for any cable.
        /// </summary>
        public virtual IAcadObject GetCabelInDevice(GlobalId cabelId)
        {
            return this;
        }

        /// <summary>
        /// Starts with the trace segment children that are spec objects. For sub-feeder objects, it
        /// then adds wire data for each fider accepted by specFiltersInfo.ShowObject into the same
        /// list. The filter is only used in that branch.
        /// </summary>
        public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var result = GetChildren<IScsWireTraceSegment>().OfType<IDbSpecificationObject>().ToList();

            if (this is Prisarix.Electrica.ICaeSubFiderObjects fider)
            {
                foreach (ICaeFider caeFider in fider.Fiders.Where(specFiltersInfo.ShowObject))
                    Electrica.ElCableSpecCollector.CreateWireData(caeFider, result);
            }

            return result;
        }

        /// <summary>
        /// Null whenever IsSpec is false, even if a value is cached. Otherwise the set is loaded
        /// once when the id is not negative. A missing object, or one that is not a DbUtilitySet,
        /// leaves the cache null, so the next read tries again.
        /// </summary>
        [PropertyOrder(122)]
        public virtual DbUtilitySet DbUtility
        {
            get
            {
                if (!IsSpec)
                    return null;

                if (_dbUtility == null && _dbUtilityId >= 0)
                {
                    IDataObject dataobject = Net.DatabaseObjects.GetDataObject(DbUtilityIdType, DbUtilityId);

                    if (dataobject != null)
                        _dbUtility = dataobject.Object as DbUtilitySet;
                }

                return _dbUtility;
            }
        }

        /// <summary>
        /// -1 means no utility is selected, and DbUtility skips the database lookup for it.
        /// </summary>
        private int _dbUtilityId = -1;

        [PropertyOrder(122)]
        [UgoProperty]
        [ResetValueMenuItem]
        [Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.DbId, EditorType = typeof(DbIdEditorModal))]
        [TypeConverter(typeof(DbIdConverterWithSelector<VertCadelObjDbUtilityIdSelector>))]
        public int DbUtilityId
        {
            get { return _dbUtilityId; }
            // Dropping the cached set makes the next DbUtility read load the object for the new
            // id.
            set
            {
                _dbUtilityId = value;
                _dbUtility = null;
            }
        }

        /// <summary>
        /// A fresh PersonalUtilityType instance is created through the net factory on every read,
        /// only to ask for its database set type. The result is null if that instance is not an
        /// AcadUtilitySet.
        /// </summary>
        public Type DbUtilityIdType
        {
            get 
            {
                return (Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType) as AcadUtilitySet)?.GetDbUtilitySetType();
            }
        }

        /// <summary>
        /// Overriding this changes both the lookup type used by DbUtility and the type offered by
        /// VertCadelObjDbUtilityIdSelector.
        /// </summary>
        public virtual Type PersonalUtilityType
        {
            get
            {
                return typeof(CaeMaterialUtilitySet);
            }
        }

        /// <summary>
        /// The child of type AcadUtilitySet, as returned by GetChild. It is not cached.
        /// </summary>
        public AcadUtilitySet PersonalUtility
        {
            get
            {
                return GetChild<AcadUtilitySet>();
            }
        }

        /// <summary>
        /// This and the IsCan properties below all return false in this class, and subclasses may
        /// override them.
        /// </summary>
        public virtual bool IsCanAddToObj
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCanDownObj
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCanReplaceObj
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCanRemoveObj
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsCanUpObj
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Implemented explicitly, so the room and floor contours can only be reached through an
        /// IBuildingInfoMark reference.
        /// </summary>
        IRoomContour IBuildingInfoMark.RoomObj
        {
            get;
            set;
        }

        IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }

        #region Провода, сечения, кабельная сеть

        /// <summary>Визуальные объекты на трассе и их типы.</summary>
        [NoteField(Text = WireCommonLocalizationDictionary.VisualObjectDesriptions)]
        public WireSegmentsContainer WireSegmentContainer { get; }

        /// <summary>Произвольный кабель.</summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables
        {
            get { return WireSegmentContainer.UserCables; }
        }

        /// <summary>Кабельные объемы.</summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes
        {
            get { return WireSegmentContainer.CanalVolumes; }
        }

        /// <summary>Кабельные пространства.</summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces
        {
            get { return WireSegmentContainer.CanalSpaces; }
        }

        /// <summary>Кабельная сеть.</summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables
        {
            get { return WireSegmentContainer.RouteCables; }
        }

        public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Reset(appType, conType);
        }

        public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Clear(appType, conType);
        }

        /// <summary>
        /// Обновить графику группировки.
        /// </summary>
        public void UpdateGrooming()
        {
            OnGroomingUpdated();
        }

        public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
        {
            return WireSegmentContainer.GetAllSegmentCables(index, toSingleCables);
        }

        public bool Clear()
        {
            return WireSegmentContainer.Clear();
        }

        public ScsSegmentCable AppendCable(CableSettings cableSettings)
        {
            return WireSegmentContainer.AppendCable(cableSettings);
        }

        public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        /// <summary>
        /// A cable that is found gets its SegId set to this trace's AcId before it is returned. A
        /// null result is passed back unchanged.
        /// </summary>
        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            var userCable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (userCable != null)
            {
                userCable.SegId = this.AcId;
            }
            return userCable;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }
        
        public GroomingItem GroomingItem => _groomer.GroomingItem;

        /// <summary>
        /// Grooming always runs with GroomingParameters.Default. The same holds for
        /// GetGroomingCableGroups.
        /// </summary>
        public GroomingItem DoGrooming()
        {
            return _groomer.DoGrooming(GroomingParameters.Default);
        }

        public List<GroomingCableGroup> GetGroomingCableGroups()
        {
            return _groomer.GetGroomingCableGroups(GroomingParameters.Default);
        }

        [UgoProperty]
        public ScsCableVolumeAttachment CableVolumeAttachment
        {
            get => _groomer.CableVolumeAttachment;
            set => _groomer.CableVolumeAttachment = value;
        }

        /// <summary>
        /// Can be null, which is why GroupSegments checks it.
        /// </summary>
        public IScsCanal Canal => WireSegmentContainer.Canal;
        #endregion

        #region Отчет о количестве кабельных групп

        /// <summary>
        /// Returns a new empty list when there is no canal, never null.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.CableGroupsSegmentReport)]
        public List<ElGroupSegment> GroupSegments
        {
            get
            {
                var canal = Canal;
                if (canal == null)
                    return new List<ElGroupSegment>();

                return canal.GetChildren<ElGroupSegment>();
            }
        }
        #endregion

        /// <summary>
        /// Marking is another name for Label. Reading and writing either one affects both.
        /// </summary>
        public virtual string Marking
        {
            get => Label;
            set => Label = value;
        }

        [SpecField(Text = PlatformLocalizationDictionary.Comment)]
        public override string Comment { get; set; }

        /// <summary>
        /// The context is only null-checked here. Segment objects are built without a height shift,
        /// and the element object is appended only when the creator returns one.
        /// </summary>
        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            var modelObjects = inheritedGenerateModelObjects();
            var elementObject = GetElementBuildingModelObject();
            if (elementObject != null)
                modelObjects.Add(elementObject);

            return modelObjects;

            List<IBuildingModelObject> inheritedGenerateModelObjects()
            {

                return GetSegmentsGraphic(GetBuildingModelObjects, false);
            }

        }

        /// <summary>
        /// View parts use the height shift, unlike the building-model objects.
        /// </summary>
        protected override List<IViewPart> GetSubObjectGraphics()
        {
            return GetSegmentsGraphic(GetVerticalTraceViewParts, true);
        }

        /// <summary>
        /// Override point for the element model. By default it delegates to the resolved
        /// IElementModelCreator.
        /// </summary>
        protected virtual IBuildingModelObject GetElementBuildingModelObject()
        {
            return _elementModelCreator.CreateElement(this);
        }

        #region JoinableObject

        /// <summary>
        /// The result holds either zero items or the single main joint found by the net service.
        /// </summary>
        public override List<IJointObject> GetVerticalStructMainObjectJoints()
        {
            List<IJointObject> result = new List<IJointObject>();

            IJointObject mainJoint = _acadNetService.GetMainObjectJoint(this);
            if (mainJoint != null)
            {
                result.Add(mainJoint);
            }
            return result;
        }

        /// <summary>
        /// This override and the type properties below tell the vertical-structure code which
        /// joint, segment, linkup, cutting segment and consumer types to create for this trace.
        /// </summary>
        public override Type VerticalStructJointType
        {
            get
            { 
                return typeof(VerticalStructObjectJoint); 
            }
        }

        public override Type VerticalStructSegmentType
        {
            get
            { 
                return typeof(ScsVerticalStructSegment); 
            }
        }

        public override Type VerticalStructLinkupType
        {
            get
            {
                return typeof(VerticalStructLinkup);
            }
        }

        public override Type VerticalStructCuttingSegmentType
        {
            get
            {
                return typeof(VerticalStructCuttingSegment);
            }
        }

        public override Type VerticalStructConsumerType
        {
            get
            {
                return typeof(VerticalStructConsumer);
            }
        }

        public override IVerticalStructHorizontalTraceResolver HorizontalTraceResolver
        {
            get
            {
                // Every instance returns the same shared resolver.
                return Acad.NetBuilder.VerticalStructObject.VerticalStructHorizontalTraceResolver.Instance;
            }
        }

        #endregion

        /// <summary>
        /// Walks all descendant vertical segments and skips those whose canal is not an IScsCanal.
        /// The horizontal pipes are fetched once, on the first segment that has a canal, and
        /// reused. If no segment has one, GetHorizontalTracePipes is never called.
        /// </summary>
        private List<T> GetSegmentsGraphic<T>(Func<ICanalObject, SegmentParameters, List<T>> graphicCreator, bool needShiftZ)
        {
            List<T> result = new List<T>();
            List<AcadLevelPipe> pipeGraphics = null;

            foreach (var segment in this.GetChildrenRecursively<ScsVerticalStructSegment>())
            {
                IScsCanal canal = segment.Canal as IScsCanal;

                if (canal != null)
                {
                    // With shifting on, dz is the mounting height minus the segment's lower
                    // height. For example, 3000 mm and 500 mm give a dz of 2500.
                    double dz = needShiftZ ? MountingHeightMm - segment.HeightDown : 0;
                    if (pipeGraphics == null)
                        pipeGraphics = GetHorizontalTracePipes();
                    List<T> viewParts = graphicCreator.Invoke(canal, this.CreateSegmentParameters(segment, dz, pipeGraphics));
                    result.AddRange(viewParts);
                }
            }

            return result;
        }

        /// <summary>
        /// Null-conditional, so raising the event with no subscribers does nothing.
        /// </summary>
        private void OnGroomingUpdated()
        {
            this.GroomingUpdated?.Invoke(this, EventArgs.Empty);
        }

        #region Events

        public event EventHandler GroomingUpdated;

        #endregion
    }


    /// <summary>
    /// Passed as the generic argument of the DbUtilityId type converter. It reports which database
    /// set type the id editor should list for the given cable object.
    /// </summary>
    public class VertCadelObjDbUtilityIdSelector : IObjectTypeSelector
    {
        private readonly ScsVerticalCableObject _cableObject;

        public VertCadelObjDbUtilityIdSelector(ScsVerticalCableObject cableObject)
        {
            // The cable object is required because SelectType reads DbUtilityIdType from it on
            // every call.
            Guard.ThrowIf.Argument.IsNull(cableObject, nameof(cableObject));

            _cableObject = cableObject;
        }


        public Type SelectType()
        {
            return _cableObject.DbUtilityIdType;
        }
    }

    /// <summary>
    /// Per-segment data that keeps one ScsCableContainer per group id, matched by AcId, plus two
    /// fill counters.
    /// </summary>
    public class WireTraceSegmentData
    {
        [Property(Text = WireCommonLocalizationDictionary.SegmentPlacementContainers, ReadOnly = true)]
        public List<ScsCableContainer> CabelContainers { get; } = new List<ScsCableContainer>();

        public int CordN { get; set; }

        public double CordS { get; set; }

        /// <summary>
        /// Resets the two counters only. The containers and their threads are kept.
        /// </summary>
        public void ClearScsFillList()
        {
            CordN = 0;
            CordS = 0;
        }

        /// <summary>
        /// A null group id removes every container. Otherwise only the matching container's threads
        /// are cleared, and nothing happens when no container matches.
        /// </summary>
        public void ClearThreads(GlobalId groupId)
        {
            if (groupId.IsNull)
            {
                CabelContainers.Clear();
                return;
            }

            IsCabelContainer(groupId)?.ClearThreads();
        }

        /// <summary>
        /// The container is created if needed before the threads are added. A new pair is returned
        /// only the first time the container gets one, and later calls return null, so the caller
        /// sees each pair once.
        /// </summary>
        public SegmentGroupContainerPair AppendThreads(List<ElPhaseThread> portPhaseThreads, GlobalId groupId)
        {
            ScsCableContainer clmn = GetContainer(groupId);
            clmn.AppendThreads(portPhaseThreads);
            if (clmn.Pair == null)
            {
                clmn.Pair = new SegmentGroupContainerPair(this, clmn);
                return clmn.Pair;
            }

            return null;
        }

        /// <summary>
        /// Linear search by AcId. When nothing matches, a new container is added and returned, so
        /// the result is never null, and repeated calls with one id reuse the same container.
        /// </summary>
        public ScsCableContainer GetContainer(GlobalId groupId)
        {
            foreach (var container in CabelContainers)
            {
                if (container.AcId == groupId)
                    return container;
            }

            ScsCableContainer result = new ScsCableContainer()
            {
                AcId = groupId
            };
            CabelContainers.Add(result);
            return result;
        }

        /// <summary>
        /// Same search as GetContainer, but it returns null instead of creating a container.
        /// </summary>
        public ScsCableContainer IsCabelContainer(GlobalId groupId)
        {
            foreach (var container in CabelContainers)
            {
                if (container.AcId == groupId)
                    return container;
            }
            return null;
        }

        public void SeparateThreadsToCabels(ScsCableContainer container)
        {
            if (container != null)
                container.SeparateThreadsToCabels();
        }

        /// <summary>
        /// Null when either the group container or the cable record is absent.
        /// </summary>
        public ElCabelRecord IsWayByCabel(GlobalId groupId, GlobalId cabelId)
        {
            var column = IsCabelContainer(groupId);
            return column?.IsCabelRecord(cabelId);
        }

        /// <summary>
        /// Creates the group container on first use, then appends the cable to its segment list.
        /// </summary>
        public void AppendCable(ElGroupCable cable, GlobalId groupId)
        {
            GetContainer(groupId).SegmentCabels.Add(cable);
        }
    }

    /// <summary>
    /// Plain field bag passed to AppendCable. By default marking is automatic, the cable is not a
    /// return cable and the marking text is empty.
    /// </summary>
    public sealed class CableSettings
    {
        public ApplicationTypeEnum AppType;
        public CableTypeEnum ConType;
        public int SegId;
        public GlobalId MasterId;
        public GlobalId OutId;
        public IDbCable Cable;
        public int CableCount;
        public string CabelMarking = string.Empty;
        public bool IsAutoMarking = true;
        public bool IsReturnCable = false;
    }

    /// <summary>
    /// Serialized under the version constant declared below.
    /// </summary>
    [UgoType(2102, Version = CablePartVolumeAttachment.Version)]
    public sealed class CablePartVolumeAttachment : IEquatable<CablePartVolumeAttachment>
    {
        public const int Version = 2;

        [UgoProperty]
        public string VolumeLabel { get; set; }

        [UgoProperty]
        public GlobalId MasterId { get; set; }

        [UgoProperty]
        public GlobalId OutId { get; set; }

        [UgoProperty]
        public int PartId { get; set; }

        /// <summary>
        /// Null, or any difference in label, ids or part number, gives false. Labels are compared
        /// with string equality.
        /// </summary>
        public bool Equals(CablePartVolumeAttachment other)
        {
            return other != null &&
                   VolumeLabel == other.VolumeLabel &&
                   MasterId == other.MasterId &&
                   OutId == other.OutId &&
                   PartId == other.PartId;
        }

        /// <summary>
        /// Objects of any other type become null after the cast, so they compare as unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as CablePartVolumeAttachment);
        }

        public override int GetHashCode()
        {
            // Unchecked multiply-and-xor with 397, so overflow wraps around instead of throwing. A
            // null label counts as 0, matching Equals, where two null labels are equal.
            unchecked
            {
                var hashCode = VolumeLabel != null ? VolumeLabel.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ MasterId.GetHashCode();
                hashCode = (hashCode * 397) ^ OutId.GetHashCode();
                hashCode = (hashCode * 397) ^ PartId;
                return hashCode;
            }
        }
    }

    /// <summary>
    /// Turns the older parallel MasterIds and VolumeLabels lists into one part-level attachment per
    /// cable part.
    /// </summary>
    public sealed class OldCableVolumeAttachmentConverter : IOldCableVolumeAttachmentConverter
    {
        [Obsolete]
        public void Convert(ScsCableVolumeAttachment volumeAttachment, List<ScsSegmentCable> cables)
        {
            try
            {
                // The early returns still pass through finally, so both old lists are emptied even
                // when nothing is converted.
                if (volumeAttachment.MasterIds.IsEmpty())
                    return;

                // The two lists are read by shared index, so lists of different lengths are not
                // converted.
                if (volumeAttachment.MasterIds.Count != volumeAttachment.VolumeLabels.Count)
                    return;

                // Existing part attachments are replaced only when conversion actually runs.
                volumeAttachment.VolumeAttachments.Clear();
                foreach (var cable in cables)
                {
                    // IndexOf takes the first match. For example, with MasterIds [M1, M2] and
                    // labels [L1, L2], a cable with master M2 and CableCount 3 yields three
                    // attachments labelled L2 with PartId values 0, 1 and 2. Cables whose master
                    // is not listed get nothing.
                    int index = volumeAttachment.MasterIds.IndexOf(cable.MasterId);
                    if (index != -1)
                    {
                        for (int i = 0; i < cable.CableCount; i++)
                        {
                            var cableVolumeAttachment = new CablePartVolumeAttachment
                            {
                                MasterId = cable.MasterId,
                                OutId = cable.OutId,
                                VolumeLabel = volumeAttachment.VolumeLabels[index],
                                PartId = i
                            };
                            volumeAttachment.VolumeAttachments.Add(cableVolumeAttachment);
                        }
                    }
                }
            }
            finally
            {
                volumeAttachment.MasterIds.Clear();
                volumeAttachment.VolumeLabels.Clear();
            }
        }

        /// <summary>
        /// Yields 0 up to cableNumber minus one, and yields nothing for zero or negative input.
        /// </summary>
        private IEnumerable<int> CableNumberToEnumerable(int cableNumber)
        {
            for (int i = 0; i < cableNumber; i++)
            {
                yield return i;
            }
        }
    }

    
}
