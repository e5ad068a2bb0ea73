/*
 * Represents an SCS vertical cable trace. Cable bookkeeping is handed to a
 * VerticalWireSegmentsContainer, and grooming is handed to a WireGroomer; the constructor creates
 * both with this trace as their owner. For both plan graphics and building-model output, the code
 * walks every ScsVerticalStructSegment child, skips any segment without a canal, and passes each
 * canal with its segment parameters to one shared generator. Several interface members are fixed
 * stubs: the room index and database id read -1, IsSpec reads true, and their setters discard any
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Collections;
using Nic = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.SCS
{
    [Serializable]
    [NoteTable(Text = Nic.ScsVerticalTraceTable)]
    [UgoType(2016, Text = Nic.ScsVerticalTraceTable, Version = 8, IsShowInPropPage = false), SpecTableRoot]
    public sealed class ScsVericalTrace : AcadVerticalTrace, IRoomSlave, IDbIdProvider, IScsVerticalWireTraceSegment, IScsWireTraceSegment, IPropertyGridImageProvider,
        IVerticalTrace, IRouteElement, IUserCableProvider, IFittingContainerObject, IScsCanalTraceItem
    {
        /// <summary>
        /// Matches the Version = 8 given in the UgoType attribute on the class.
        /// </summary>
        public const int Version = 8;
        /// <summary>
        /// The localized name is resolved once, when the type is first initialised, not on each
        /// use.
        /// </summary>
        private static readonly string TabName = WireCommonLocalizationDictionary.ScsVerticalTraceName.GetLocalizedString();

        [NoteField(Text = Nic.Cable)]
        public VerticalWireSegmentsContainer WireSegmentContainer { get; }

        private IAcadNetService _netService;
        /// <summary>
        /// Resolved from the platform on first access rather than in the constructor, then cached
        /// in _netService for later calls.
        /// </summary>
        private IAcadNetService NetService => _netService ?? (_netService = CwPlatform.ResolveNotNull<IAcadNetService>());
        /// <summary>
        /// Backing value for SpecCount; it starts at 1 until a caller sets it.
        /// </summary>
        private double _specCount = 1;

        [UgoProperty(PrpType = PropertyType.ReadOnlyList, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables => WireSegmentContainer.UserCables;

        [UgoProperty(PrpType = PropertyType.ReadOnlyList, ItemType = typeof(ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes => WireSegmentContainer.CanalVolumes;

        [UgoProperty(PrpType = PropertyType.ReadOnlyList, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces => WireSegmentContainer.CanalSpaces;

        [UgoProperty(PrpType = PropertyType.ReadOnlyList, ItemType = typeof(ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables => WireSegmentContainer.RouteCables;

        /// <summary>
        /// Reset and Clear both forward to the container, scoped to one application type and cable
        /// type.
        /// </summary>
        public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Reset(appType, conType);
        }

        public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Clear(appType, conType);
        }

        /// <summary>
        /// Only raises GroomingUpdated; the grooming itself is recomputed by DoGrooming.
        /// </summary>
        public void UpdateGrooming()
        {
            OnGroomingUpdated();
        }

        /// <summary>
        /// Holds the grooming result and the cable volume attachment; it is created in the
        /// constructor with this trace as its owner.
        /// </summary>
        private readonly WireGroomer _groomer;

        public event EventHandler GroomingUpdated;

        private void OnGroomingUpdated()
        {
            GroomingUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The base constructor runs before the null guard, so the guard checks net only after the
        /// base class has already received it. Every delegating member needs WireSegmentContainer
        /// and _groomer, which exist only once this constructor finishes.
        /// </summary>
        public ScsVericalTrace([NotNull] IAcadNet net) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            TitleName = WireCommonLocalizationDictionary.ScsVerticalTraceName.GetLocalizedString();

            IsSlave = true;
            WireSegmentContainer = new VerticalWireSegmentsContainer(this);
            _groomer = new WireGroomer(this);
        }

        public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
        {
            return WireSegmentContainer.GetAllSegmentCables(index, toSingleCables);
        }

        public bool Clear()
        {
            return WireSegmentContainer.Clear();
        }

        [UsedImplicitly]
        public ScsSegmentCable AppendCable(CableSettings cableSettings)
        {
            return WireSegmentContainer.AppendCable(cableSettings);
        }

        public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        [UsedImplicitly]
        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            // Stamps this trace's AcId onto the found cable as SegId, so the caller can tell which
            // segment it came from; a null result is returned unchanged.
            var result = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (result != null) { result.SegId = AcId; }
            return result;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }

        public GroomingItem GroomingItem => _groomer.GroomingItem;

        public GroomingItem DoGrooming()
        {
            // Always uses GroomingParameters.Default; callers cannot pass their own parameters.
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

        public IScsCanal Canal => WireSegmentContainer.Canal;

        protected override string GetTooltipString()
        {
            // Lines are built in this order: the name, then the canal size (only when TraceCanal
            // is an ScsCanal), then the cable text (only when it is non-empty), then one title per
            // fitting, then the down height, then the up height. For example, a plain trace with
            // no canal, no cables and no fittings gives three lines: the name and the two heights.
            var result = $"{WireCommonLocalizationDictionary.ScsVerticalTraceName.GetLocalizedString()}\n";
            if (TraceCanal is ScsCanal)
            {
                result += string
                    .Format(WireCommonLocalizationDictionary.CanalSizeAllFormatted.GetLocalizedString(),
                        TraceCanal.GetCanalTooltip());
            }
            var cableTooltip = WireSegmentContainer.CableTooltip;
            if (!string.IsNullOrEmpty(cableTooltip)) { result += $"\n{cableTooltip}"; }
            foreach (var fitting in FittingsInTrace) { result += "\n" + fitting.TitleName; }
            // DoubleParser.ToString is called with a null format for both heights.
            result += $"\n" + string.Format(WireCommonLocalizationDictionary.ScsVerticalTraceDownHeightTooltip.GetLocalizedString(), DoubleParser.ToString(DownHeight, null));
            result += $"\n" + string.Format(WireCommonLocalizationDictionary.ScsVerticalTraceUpHeightTooltip.GetLocalizedString(), DoubleParser.ToString(UpHeight, null));
            return result;
        }

        protected override AcadTrace GetFirstConnectedTrace()
        {
            // Limits the search for the first connected trace to ScsTrace instances.
            return GetFirstConnectedTrace<ScsTrace>();
        }

        [SpecField(Text = Nic.CableGroupSegments)]
        public List<ElGroupSegment> GroupSegments
        {
            get
            {
                // Uses an explicit cast, so a non-null canal that is not an IAcadObject throws
                // InvalidCastException. When Canal is null, a new empty list is returned instead.
                return ((IAcadObject)Canal)?.GetChildren<ElGroupSegment>() ?? new List<ElGroupSegment>();
            }
        }

        #region Overrides of AcadVerticalTrace

        protected override void OnRecalcView()
        {
            // The structure is rebuilt before the 3D centre height is set to DownHeight.
            UpdateStructure();
            SetCenter3DHeight(DownHeight);
        }

        public override bool Show2DUgo => false;

        /// <summary>
        /// Fittings are the children that implement IFittingDataObject; the tooltip lists them, and
        /// GetChildReportObjects selects its report objects from the same children.
        /// </summary>
        private List<AcadDbData> FittingsInTrace => GetChildren<AcadDbData>(typeof(IFittingDataObject));

        public override List<IJointObject> GetVerticalStructMainObjectJoints()
        {
            var result = new List<IJointObject>();
            // The service may yield no joint; AddIfNotNull then leaves the list empty, so the
            // result holds at most one joint.
            var joint = NetService.GetMainObjectJoint(this);
            CollectionUtils.AddIfNotNull(result, joint);
            return result;
        }

        protected override List<IViewPart> GetSubObjectGraphics()
        {
            // Plan graphics are shifted in Z relative to the trace; building-model objects are
            // generated without a shift.
            return GetSegmentsGraphic(GetVerticalTraceViewParts, true);
        }

        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            return GetSegmentsGraphic(GetBuildingModelObjects, false);
        }

        private List<T> GetSegmentsGraphic<T>(
            Func<ICanalObject, SegmentParameters, List<T>> graphicCreator,
            bool needShiftZ)
        {
            var result = new List<T>();
            // Stays null until the first segment that has a canal is reached, so horizontal trace
            // pipes are fetched at most once per call and never fetched when no segment has a
            // canal.
            List<AcadLevelPipe> horTracePipes = null;
            foreach (var segment in GetChildrenRecursively<ScsVerticalStructSegment>())
            {
                var canal = ((IScsWireTraceSegment)segment).Canal;
                if (canal == null) { continue; }
                // Example: with DownHeight 0 and segment HeightDown 3000, shiftZ is -3000. With
                // needShiftZ false, the value is always 0.
                var shiftZ = needShiftZ ? DownHeight - segment.HeightDown
                    : 0;
                if (horTracePipes == null)
                {
                    horTracePipes = GetHorizontalTracePipes();
                }
                var shapesInSegment = graphicCreator(canal, CreateSegmentParameters(segment,
                    shiftZ, horTracePipes));
                result.AddRange(shapesInSegment);
            }
            return result;
        }

        public override Type VerticalStructJointType => typeof(VerticalStructObjectJoint);
        public override Type VerticalStructSegmentType => typeof(ScsVerticalStructSegment);
        public override Type VerticalStructLinkupType => typeof(VerticalStructLinkup);
        public override Type VerticalStructCuttingSegmentType => typeof(VerticalStructCuttingSegment);
        public override Type VerticalStructConsumerType => typeof(VerticalStructConsumer);
        /// <summary>
        /// Uses the shared resolver instance rather than creating one per trace.
        /// </summary>
        public override IVerticalStructHorizontalTraceResolver HorizontalTraceResolver => Acad.NetBuilder.VerticalStructObject.VerticalStructHorizontalTraceResolver.Instance;

        #endregion

        #region Overrides of AcadObject

        public override Enum Image => ObjectLib.WireCommon.Db.Images.Tray;

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.ScsVerticalTraceContentName.GetLocalizedString();

        #endregion

        #region Implementation of ITrace

        /// <summary>
        /// This trace reports no category.
        /// </summary>
        public string Category => null;

        #endregion

        #region Implementation of IScsWireTraceSegment

        public IScsWireTraceSegment WireTraceSegment => this;

        #endregion

        #region Implementation of IRoomSlave

        public int RoomIndex
        {
            // This trace does not belong to a room: the index always reads -1 and assigned values
            // are discarded.
            get => -1;
            set { }
        }

        #endregion

        #region Implementation of INetObject

        /// <summary>
        /// Both slave names expose TitleName, which the constructor sets to the localized vertical
        /// trace name.
        /// </summary>
        public string SlaveName => TitleName;
        public string SlaveDbName => TitleName;
        public object SlaveOwner => this;

        #endregion

        #region Implementation of ILetteredAppearance

        public override CwColor TextColor => CwColors.Black;

        #endregion

        #region Implementation of IDbSpecificationObject

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // Children are first filtered by specFiltersInfo.ShowObject; only those that also
            // implement IDbSpecificationObject are kept.
            return GetChildren<IFittingDataObject>().Where(specFiltersInfo.ShowObject).OfType<IDbSpecificationObject>().ToList();
        }

        public double SpecCount
        {
            get => _specCount;
            set => _specCount = value;
        }

        public bool IsSpec
        {
            // Always reads true; the setter ignores its value.
            get => true;
            set { }
        }

        #endregion

        #region Implementation of IPropertyGridImageProvider

        /// <summary>
        /// Taken from level 0 of the first ScsCanal child's Db bitmap; it is null when there is no
        /// canal child or the canal has no Db.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => GetChild<ScsCanal>()?.Db?.GetBitmapOnLevel(0, false);

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with empty arguments for any subscribers.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Implementation of IDbIdProvider

        /// <summary>
        /// The explicit implementation always reads -1 and ignores assignments.
        /// </summary>
        int IDbIdProvider.DbId { get => -1; set { } }

        #endregion
    }
}
