/*
 * Models one cable-channel route as a sloped trace that carries a channel object, a container of
 * wire segments, a groomer and a lazily built wrapper for its property page. Most members look up
 * the child `ScsCanal` or the segment container and fall back to a placeholder (a dash, an empty
 * string, an empty list or null) when there is none. Report fields, the tooltip, the 3D view parts
 * and the building-model export all read the same first/last point heights. `Load` converts legacy
 * records once, and `CanUnite` decides whether two traces may be merged by comparing channel,
 * mount and slope settings. Copying clears each group segment's link to its group.
 */
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.Ifaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Traces.Trace.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using Prisarix.Platform.Localization;
using Guard;
using Prisarix.EBimTools.Attributes;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Studio.Forms;

namespace Prisarix.SCS
{
    /// <summary>
    /// The `Version` constant below feeds the `UgoType` attribute, so both are changed in one
    /// place; the type is hidden from the symbol editor.
    /// </summary>
    [Acad.UgoType(2001, Text = PlatformLocalizationDictionary.Model, Version = Version, IsVisibleInUgoEditor = false),
     Serializable, NoteTable(Text = PlatformLocalizationDictionary.Model),
     PropertyGridMenuProvider(typeof(ScsTraceMenu)),
     EBimConnector]
    public sealed class ScsTrace : SlopedTrace<ScsTraceThread>, ILabeledObject, IScsWireTraceSegment, ICustomPropetyPage,
        IBuildingModelObjectProvider, IPropertyGridImageProvider, ITraceObject
    {
        /// <summary>
        /// Created in the constructor with this trace as owner and never replaced. It backs
        /// `GroomingItem`, `DoGrooming`, `GetGroomingCableGroups` and `CableVolumeAttachment`.
        /// </summary>
        private readonly WireGroomer _groomer;
        /// <summary>
        /// Backing store for `ThreadNumber`; `ThreadCuts` turns this count into a row of slashes.
        /// </summary>
        private int _threadNumber;
        private string _markSegmentNumber;
        /// <summary>
        /// Stays null until `KnsWrapper` is first read, which then creates and caches the wrapper.
        /// </summary>
        private ScsCanalTraceWrapper<ScsTrace> _knsWrapper;

        public const int Version = 18;

        /// <summary>
        /// A new instance starts as true, while the attribute default is false. `Load` runs its
        /// one-time height conversion only when the loaded value is false.
        /// </summary>
        [UgoProperty(DefValue = false)]
        public bool IsSlopeHeightConverted { get; set; } = true;

        /// <summary>
        /// Sets the display title to the localized model name. It also creates the segment
        /// container and the groomer, each bound to this trace.
        /// </summary>
        public ScsTrace(IAcadNet net) : base(net)
        {
            TitleName = LocalizationManager.Localize(PlatformLocalizationDictionary.Model);
            WireSegmentContainer = new WireSegmentsContainer(this);
            _groomer = new WireGroomer(this);
        }
        
        /// <summary>
        /// `base.Load` must run first so the stored flag, slope mode and heights are in place
        /// before they are inspected. When the flag is false, the trace is forced to horizontal and
        /// its first-point height is taken from the channel's no-slope height. `SaveMe` then
        /// persists the result, so later loads skip this branch.
        /// </summary>
        public override void Load()
        {
            base.Load();
            
            if (!IsSlopeHeightConverted)
            {
                if (SlopeOrHorizontal != SlopeOrHorizontal.Horizontal)
                {
                    SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
                }

                // The flag is set before `SaveMe` so that the saved record already counts as
                // converted.
                IsSlopeHeightConverted = true;

                // Without a channel the loaded first-point height is kept unchanged, but the trace
                // is still marked converted and saved.
                var canal = GetChild<ScsCanal>();
                if (canal != null)
                {
                    FirstPointHeight = canal.HeightOfVersionNoSlope;
                }

                SaveMe();
            }
        }
        

        /// <summary>
        /// Consumers of `ITraceObject` get the sloped length rather than any other length measure
        /// of the trace.
        /// </summary>
        double ITraceObject.Length => SlopedLength;

        /// <summary>
        /// Without a channel only the localized model name is returned. With one, the first line
        /// combines the channel tooltip and the cable tooltip. A height block follows, and the
        /// trace name is added last when it is not empty.
        /// </summary>
        protected override string GetTooltipString()
        {
            var canal = TraceCanal;
            if (canal != null)
            {
                var sb = new StringBuilder();
                sb.AppendFormat(WireCommonLocalizationDictionary.WireCommonLabelForCanalIdCombo.GetLocalizedString(),
                    canal.GetCanalTooltip(), WireSegmentContainer.CableTooltip);
                sb.AppendLine();

                // Heights are compared with an epsilon. For example, 2500 and 2500 give one
                // "around" height, while 2500 and 2600 give a start height, a finish height and
                // the slope degree.
                if (FirstPointHeight.EqualsWithEpsilon(LastPointHeight))
                {
                    sb.AppendFormat(WireCommonLocalizationDictionary.WireCommonAroundlyHeight.GetLocalizedString(),
                        DoubleParser.ToString(FirstPointHeight));
                }
                else
                {
                    sb.AppendFormat(WireCommonLocalizationDictionary.WireCommonStartHeight.GetLocalizedString(),
                        DoubleParser.ToString(FirstPointHeight));
                    sb.AppendFormat(WireCommonLocalizationDictionary.WireCommonFinishHeight.GetLocalizedString(),
                        DoubleParser.ToString(LastPointHeight));
                    sb.AppendFormat(WireCommonLocalizationDictionary.WireCommonSlopeDegree.GetLocalizedString(),
                                    DoubleParser.ToString(SlopeDegree));
                }

                if (!string.IsNullOrEmpty(TraceName))
                {
                    // The leading newline puts the name on its own line after the height block.
                    sb.AppendFormat("\n" + WireCommonLocalizationDictionary.WireCommonTraceNaming.GetLocalizedString(), TraceName);
                }
                return sb.ToString();
            }
            return LocalizationManager.Localize(PlatformLocalizationDictionary.Model);
        }

        /// <summary>
        /// Localized once per instance by the field initializer and handed to the wrapper when
        /// `KnsWrapper` creates it.
        /// </summary>
        private readonly string TabName = LocalizationManager.Localize(WireCommonLocalizationDictionary.WireCommonElectricaChannel);

        /// <summary>
        /// A null object is ignored. The graph iterator finds the main node of the object. If one
        /// exists, its connection-point index on this trace is looked up and passed to objects that
        /// can fit their direction to a trace. Other objects, or objects without a main node, are
        /// left untouched.
        /// </summary>
        public override void UpdateObjectOnThisTrace(IAcadNode obj, bool doFit)
        {
            if (obj == null)
            {
                return;
            }
            GlobalId mainNodeId = new GlobalId();
            Net.WoHlGraphIterator.GetMainObjectNode(ref mainNodeId, obj.AcId);

            if (!mainNodeId.IsNull)
            {
                var cpIndex = Net.WoHlGraphIterator.GetCpIndexByNode(mainNodeId, AcId);
                if (obj is IFitDirectionToTraceObject araganat_object)
                {
                    araganat_object.FitDirection(this, cpIndex);
                }
            }
        }
        /// <summary>
        /// Shows a dash when the trace has no channel; otherwise it forwards the channel's database
        /// name.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.WireCommonCanalAddingName), EBimCanalName]
        public string DbCanalName
        {
            get
            {
                if(TraceCanal == null)
                {
                    return "-";
                }
                return TraceCanal.DbCanalName;
            }
        }

        /// <summary>
        /// `Height` as text, which equals the first-point height; empty when there is no channel.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ScsTraceCanalLevelNote)]
        public string CanalLevelNote
        {
            get 
            {
                if (TraceCanal != null)
                {
                    return DoubleParser.ToString(Height);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The value is divided by 1000 as a double, so a height of 2500 is shown as 2.5; empty
        /// when there is no channel.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ScsCanalLevelInMeters)]
        public string CanalLevelNoteInMeters
        {
            get
            {
                if (TraceCanal != null)
                {
                    return DoubleParser.ToString(Height/1000);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Adds the absolute height of the enclosing floor contour, or 0 when there is none, before
        /// formatting. For example, 3000 on a floor at 6000 formats 9000. Unlike the other level
        /// notes, this one does not need a channel.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.PropAbsolutLevel)]
        public string AbsoluteLevelNote
        {
            get
            {
                var floorContour = this.GetContour<IBuildingModelFloorContour>();

                var heightFormatted = HeightFormatUtils.GetFormatedAbsolutHeight(Height + (floorContour?.FloorAbsolutHeight ?? 0));

                return heightFormatted;
            }
        }

        /// <summary>
        /// Builds one slash per thread, so 3 threads give "///". A count of zero or less leaves the
        /// loop unrun and yields "#".
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.ScsTraceCutting)]
        public string ThreadCuts
        {
            get
            {
                string st = string.Empty;
                for (int i = 0; i < ThreadNumber; i++)
                {
                    st += "/";
                }
                if (string.IsNullOrEmpty(st))
                {
                    st = "#";
                }
                return st;
            }
        }

        /// <summary>
        /// A plain stored value with no range check; `ThreadCuts` treats any value of zero or less
        /// as "no threads".
        /// </summary>
        [UgoProperty]
        [NoteField(Text = WireCommonLocalizationDictionary.ScsTraceThreadsNumber)]
        public int ThreadNumber
        {
            get { return _threadNumber; }
            set { _threadNumber = value; }
        }

        /// <summary>
        /// Groups the channel's group segments by source name and lists the group names under each.
        /// For example, (A,1), (A,2), (B,5) yields "A: №1, 2; B: №5". Repeated group names are
        /// kept. A dash is returned when there is no channel or no group segment.
        /// </summary>
        private string GetGroupNote()
        {
            string note = string.Empty;
            var canal = TraceCanal;
            if (canal != null)
            {
                var dict = new Dictionary<string, List<string>>();
                foreach (var obj in canal.ContentList)
                {
                    if (obj is IGroupSegment seg)
                    {
                        // `Dictionary` keys cannot be null, so a segment with a null source name
                        // makes `ContainsKey` throw.
                        var key = seg.SrcName;
                        if (!dict.ContainsKey(key))
                        {
                            dict.Add(key, new List<string>());
                        }
                        dict[key].Add(seg.GroupName);
                    }
                }
                foreach (var kvp in dict)
                {
                    if (!string.IsNullOrEmpty(note))
                    {
                        note += "; ";
                    }
                    note += kvp.Key + ": №";
                    bool first = true;
                    foreach (var group in kvp.Value)
                    {
                        if (!first)
                        {
                            note += ", ";
                        }
                        first = false;
                        note += group;
                    }
                }
            }
            if (string.IsNullOrEmpty(note))
            {
                return "-";
            }
            return note;
        }

        /// <summary>
        /// Looks up the child channel on every read rather than caching it; null when none is
        /// attached. Many note fields branch on this value.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.WireCommonCanalType)]
        public IScsCanal TraceCanal => GetChild<ScsCanal>();

        protected override string ContentNameDefault => LocalizationManager.Localize(PlatformLocalizationDictionary.Model);

        public override Enum Image => ObjectLib.WireCommon.Db.Images.WireTrace;

        /// <summary>
        /// A trace without an id counts as mounted on the main gutter. Otherwise every node of the
        /// trace and every element at each node is opened. The first gutter post found returns
        /// `ExtraGutter`.
        /// </summary>
        [Reflection.Property(Text = WireCommonLocalizationDictionary.ScsThreadNumber, Category = WireCommonLocalizationDictionary.WireCommonPropertyCategoryFittingArrangement, ReadOnly = true), DynamicPropertyFilter(typeof(AppTypeIsElectricaAndIsSimpleCanal)), PropertyOrder(139)]
        public PostSetMathodEnum MountSetMethod
        {
            get
            {
                if (AcId.IsNull)
                {
                    return PostSetMathodEnum.MainGutter;
                }
                GlobalId[] nodeIds;
                Net.WoHlGraphIterator.GetNodes(out nodeIds, AcId);
                foreach (GlobalId nodeId in nodeIds)
                {
                    GlobalId[] elemIds, objIds;
                    Net.WoHlGraphIterator.GetNodeObjects(out objIds, out elemIds, nodeId);
                    // `OfType` also drops elements that fail to open as objects, so they never
                    // count as posts.
                    var posts = elemIds.Select(elemId => Net.OpenObject(elemId)).OfType<ScsGutterPost>();
                    if (posts.Any())
                    {
                        return PostSetMathodEnum.ExtraGutter;
                    }
                }

                return PostSetMathodEnum.MainGutter;
            }
        }

        /// <summary>
        /// Uses the same node and element walk as `MountSetMethod` but collects every gutter post.
        /// A new list is returned on each read, and it is empty for a trace without an id.
        /// </summary>
        public List<ScsGutterPost> MountGutterPosts
        {
            get
            {
                var result = new List<ScsGutterPost>();
                if (AcId.IsNull)
                {
                    return result;
                }
                GlobalId[] nodeIds;
                Net.WoHlGraphIterator.GetNodes(out nodeIds, AcId);
                foreach (GlobalId nodeId in nodeIds)
                {
                    GlobalId[] elemIds, objIds;
                    Net.WoHlGraphIterator.GetNodeObjects(out objIds, out elemIds, nodeId);
                    result.AddRange(elemIds.Select(elemId => Net.OpenObject(elemId)).OfType<ScsGutterPost>());
                }

                return result;
            }
        }

        /// <summary>
        /// Defaults to a dash, which the tooltip treats as a real name because it is not empty.
        /// </summary>
        private string _traceName = "-";
        [Reflection.Property(Text = PlatformLocalizationDictionary.NameProperty, Category = PlatformLocalizationDictionary.RootCategory), PropertyOrder(101), UgoProperty, NoteField(Text = WireCommonLocalizationDictionary.WireCommon_TraceName)]
        public string TraceName
        {
            get => _traceName; 
            set => _traceName = value;
        }

        public bool IsTraceNamingDone { get; set; }

        /// <summary>
        /// Marking is on by default, which matches the persisted default value.
        /// </summary>
        private bool _isDoMarking = true;
        [PropertyOrder(100), Reflection.Property(Text = PlatformLocalizationDictionary.MarkingProperty, Category = PlatformLocalizationDictionary.RootCategory),
            UgoProperty(DefValue = true)]
        public bool IsDoMarking { get => _isDoMarking; set => _isDoMarking = value; }

        string ILabeledObject.Comment { get; set; }
        /// <summary>
        /// An alias for the first-point height: setting it moves only the first point, while
        /// `LastPointHeight` is left as it was.
        /// </summary>
        [Reflection.Property(Text = WireCommonLocalizationDictionary.ScsTraceCanalHeight, Category = PlatformLocalizationDictionary.PropPage), PropertyOrder(101)]
        public double Height
        {
            get => FirstPointHeight;
            set
            {
                FirstPointHeight = value;

            }
        }

        /// <summary>
        /// Opens each trace element and asks it to refresh its view. Elements that do not open as
        /// `IAcadNode` are skipped. The call is made from `UpdateViewDependentObjects`.
        /// </summary>
        private void RecalcConnectedElementsHeights()
        {
            var traceElementIds = GetTraceElements();

            foreach (var traceElemId in traceElementIds)
            {
                var acadNode = Net.OpenObject(traceElemId) as IAcadNode;

                acadNode?.UpdateView(false);
            }
        }

        #region [Direction]
        /// <summary>
        /// Also compared in `CanUnite`; traces with different mount types are never merged.
        /// </summary>
        [Reflection.Property(Text = WireCommonLocalizationDictionary.ScsCanalMountType, Category = PlatformLocalizationDictionary.PropPage, Description = WireCommonLocalizationDictionary.ScsCanalMountTypeDescription), PropertyOrder(200), UgoProperty]
        public TraceMountType MountType { get; set; }

        #endregion

        #region [Markable]

        [MarkableAttribute((object)WireCommonLocalizationDictionary.WireCommon_MarkSegmentNumber)]
        public string МarkSegmentNumber
        {
            get
            {
                return this._markSegmentNumber;
            }
            set
            {
                this._markSegmentNumber = value;
            }
        }

        /// <summary>
        /// Reads and writes `TraceName` directly, so assigning a marking renames the trace.
        /// </summary>
        public string Marking
        {
            get
            {
                return this.TraceName;
            }
            set
            {
                this.TraceName = value;
            }
        }
        #endregion

        /// <summary>
        /// Created once in the constructor; the cable-list properties and the cable methods below
        /// all forward to it.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.WireSegm_Note_ContainedCable)]
        public WireSegmentsContainer WireSegmentContainer { get; }

        #region СloneIncludesWireSegmentsContainer
        
        /// <summary>
        /// These list properties expose the container's lists under persisted properties of the
        /// trace, so their content is stored with the trace.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.FormatObjectsContainer, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables
        {
            get => WireSegmentContainer.UserCables;
        }
        
        [UgoProperty(PrpType = PropertyType.FormatObjectsContainer, ItemType = typeof(ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes
        {
            get => WireSegmentContainer.CanalVolumes;
        }
        
        [UgoProperty(PrpType = PropertyType.FormatObjectsContainer, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces
        {
            get => WireSegmentContainer.CanalSpaces;
        }
        
        [UgoProperty(PrpType = PropertyType.FormatObjectsContainer, ItemType = typeof(ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables
        {
            get => WireSegmentContainer.RouteCables;
        }

        public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Reset(appType, conType);
        }

        public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
        {
            WireSegmentContainer.Clear(appType, conType );
        }

        /// <summary>
        /// Reading `KnsWrapper` creates the wrapper if needed, so this call works even before the
        /// property page was opened.
        /// </summary>
        public void UpdateGrooming()
        {
            KnsWrapper.UpdateGrooming();
        }

        public IReadOnlyList<ScsSegmentCable> GetAllSegmentCables(int index, bool toSingleCables)
        {
            return WireSegmentContainer.GetAllSegmentCables(index, toSingleCables);
        }

        public bool Clear()
        {
            return WireSegmentContainer.Clear();
        }

        /// <summary>
        /// A null argument is rejected here before anything reaches the container.
        /// </summary>
        public ScsSegmentCable AppendCable(CableSettings cableSettings)
        {
            Guard.ThrowIf.Argument.IsNull(cableSettings, nameof(cableSettings));

            return WireSegmentContainer.AppendCable(cableSettings);
        }

        public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        /// <summary>
        /// The trace's own id is written into `SegId` of a found cable before returning it; when no
        /// cable is found, null is returned unchanged.
        /// </summary>
        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId,
            GlobalId outId)
        {
            var userCable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (userCable != null)
            {
                userCable.SegId = AcId;
            }

            return userCable;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }
        #endregion

        #region [Grooming]

        public GroomingItem GroomingItem => _groomer.GroomingItem;

        /// <summary>
        /// Always uses the default grooming parameters, as does `GetGroomingCableGroups`.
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
        #endregion

        /// <summary>
        /// Taken from the segment container, whereas `TraceCanal` looks up the child channel; the
        /// 3D, export and union code use this one.
        /// </summary>
        public IScsCanal Canal => WireSegmentContainer.Canal;

        [SpecField(Text = WireCommonLocalizationDictionary.WireCommon_GroupConnect)]
        public List<ElGroupSegment> GroupSegments
        {
            // A fresh empty list is returned when there is no channel, so callers never get null.
            get => Canal == null ? new List<ElGroupSegment>() : Canal.GetChildren<ElGroupSegment>();
        }

        /// <summary>
        /// The channel database renders a picture for the current height. The result is null when
        /// the channel or its database is missing.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => GetChild<ScsCanal>()?.Db?.GetBitmapOnLevel(Height);

        /// <summary>
        /// Same picture as the property grid image, with the direction reversal passed through.
        /// </summary>
        public IImageSource TraceCutImage(bool reverseDir) => GetChild<ScsCanal>()?.Db?.GetBitmapOnLevel(Height, reverseDir);

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged() { PropertyGridImageChanged?.Invoke(this, EventArgs.Empty); }
        
        [SubProperty]
        public ScsCanalTraceWrapper<ScsTrace> KnsWrapper
        {
            // Created on first read with this trace and `TabName`, then reused.
            get { return _knsWrapper ?? (_knsWrapper = new ScsCanalTraceWrapper<ScsTrace>(this, TabName)); }
        }

        #region [ Custom Property Page ]

        void ICustomPropetyPage.BeforShowPropPage() { }

        void ICustomPropetyPage.AfterShowPropPage() { }

        /// <summary>
        /// Reports that no action was taken.
        /// </summary>
        bool ICustomPropetyPage.DoAction()
        {
            return false;
        }

        /// <summary>
        /// Claims its own page, so showing the page goes to `ShowProprtyPage`, which hands it to
        /// the wrapper.
        /// </summary>
        bool ICustomPropetyPage.IsOwnPropertyPage() { return true; }

        void ICustomPropetyPage.ShowProprtyPage()
        {
            this.KnsWrapper.ShowProprtyPage();
        }

        #endregion

        public override bool Show2DUgo => false;

        #region 3D Graphics

        /// <summary>
        /// Asks the channel for geometry built from the first and last heights, the layer and the
        /// trace vertices. Without a channel no 3D parts are produced.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            if (Canal != null)
            {
                return new List<IViewPart>(Canal.GetGeomParts(
                    new CanalGeomParams(FirstPointHeight,
                                        LastPointHeight,
                                        0, Layer,
                                        this,
                                        false,
                                        false,
                                        GetVertices())));
            }
            else
            {
                return new List<IViewPart>();
            }
        }

        /// <summary>
        /// `Height` is the first-point height, so both ends of the 3D view follow the stored point
        /// heights.
        /// </summary>
        protected override void OnRecalcView()
        {
            SetFirstHeight3D(Height);
            SetLastHeight3D(LastPointHeight);
        }

        /// <summary>
        /// Connected elements are refreshed before the base update runs.
        /// </summary>
        protected override void UpdateViewDependentObjects()
        {
            RecalcConnectedElementsHeights();

            base.UpdateViewDependentObjects();
        }

        #endregion

        /// <summary>
        /// Unlike the 3D view, the geometry parameters pass true and the trace name. The channel's
        /// own model objects are returned when there are any. Otherwise a connector model along the
        /// curve points stands in, with its layer set for IFC and each view part's layer name set
        /// for DWG.
        /// </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var geomParams = new CanalGeomParams(FirstPointHeight, LastPointHeight, 0,
                                                 Layer, this, true, false, GetVertices(), TraceName);

            var modelObjects = GetCanalModelObjects(geomParams);

            if (!modelObjects.IsEmpty())
                return modelObjects;

            var seg = new ConnectorModel(AcId, new ConnectorModelDwgViewCreator())
            {
                // Для IFC.
                Layer = Layer
            };
            // If there are no curve points, the connector is still added, but with an empty point
            // list.
            seg.Points.AddRange(geomParams.CurvePoints3d);

            // Для DWG Model.
            foreach (var part in seg.ViewParts)
            {
                part.LayerName = LayerName;
            }
            modelObjects.Add(seg);

            return modelObjects;
        }

        /// <summary>
        /// Returns an empty list when there is no channel or the curve has no 3D points; otherwise
        /// the channel builds the objects itself.
        /// </summary>
        public List<IBuildingModelObject> GetCanalModelObjects(CanalGeomParams geomParams)
        {
            var modelObjects = new List<IBuildingModelObject>();

            if (this.Canal.IsNotNull() && !geomParams.CurvePoints3d.IsEmpty())
            {
                //теперь модельный объект для канала делает сам канал
                modelObjects.AddRange(Canal.GetModelObjects(geomParams));
            }

            return modelObjects;
        }

        /// <summary>
        /// Traces of another type are judged by the base class. Two channel-less traces may always
        /// be merged, but a trace with a channel never merges with one without. Otherwise these
        /// must match: channel type, database id, mount type, the auto-count flag, the count when
        /// it is manual, and the slope mode. A horizontal pair needs equal first heights, and a
        /// sloped pair needs a shared vertex and matching slopes.
        /// </summary>
        public override bool CanUnite(AcadTrace otherTrace)
        {
            var otherSimpleTrace = otherTrace as ScsTrace;
            if (otherSimpleTrace == null)
            {
                return base.CanUnite(otherTrace);
            }
            //Обе линии без каналов, то да.
            if (Canal == null && otherSimpleTrace.Canal == null)
            {
                return true;
            }
            // если одна сторона без чего-то, то нет
            if (Canal == null || otherSimpleTrace.Canal == null)
            {
                return false;
            }
            // Если канальные слои разные, то нет.
            if (Canal.CanalType != otherSimpleTrace.Canal.CanalType)
            {
                return false;
            }
            //Если не одинаковые трассы каналов, то нет.
            if (Canal.DbId != otherSimpleTrace.Canal.DbId)
            {
                return false;
            }
            // Если разный тип крепления, то нет.
            if (MountType != otherSimpleTrace.MountType)
            {
                return false;
            }

            // Если разное количество каналов, то нет.
            if (Canal.AutoCanalCount != otherSimpleTrace.Canal.AutoCanalCount)
            {
                return false;
            }

            // When both channels count automatically, the counts are not compared. Two manual
            // channels with 2 and 3 channels are not merged.
            if (!Canal.AutoCanalCount && (Canal.CanalCount != otherSimpleTrace.Canal.CanalCount))
            {
                return false;
            }

            // Идем дальше - Н или Slope.
            // Если разные, то нет.
            if (SlopeOrHorizontal != otherSimpleTrace.SlopeOrHorizontal)
            {
                return false;
            }
            // Если горизонтальные, то Level должны быть одинаковыми.
            if (SlopeOrHorizontal == SlopeOrHorizontal.Horizontal)
            {
                if (!FirstPointHeight.EqualsWithEpsilon(otherSimpleTrace.FirstPointHeight))
                {
                    return false;
                }
            }
            // Если Slope (но и можно для горизонтальных), то Point3ds должны быть одинаковыми.
            if (SlopeOrHorizontal == SlopeOrHorizontal.Slope)
            {
                // `Intersect` matches vertices by the default equality of their type, so only
                // points that compare equal count as shared.
                var otherVertex = otherTrace.GetVertices();
                var vertex = GetVertices();
                var sameVertex = vertex.Intersect(otherVertex).ToList();
                if (!sameVertex.Any())
                {
                    return false; // Нет общих вершин.
                }
                if (!CompareSlopes(this, otherSimpleTrace))
                {
                    return false; // Отличаются угловые наклоны.
                }
            }
            return true;
        }

        /// <summary>
        /// Runs after the object has been copied, so the copy does not keep group links from the
        /// source.
        /// </summary>
        public override void OnWoCopied()
        {
            ClearGroupSegmentRefToGroup();
        }

        /// <summary>
        /// При копировании старые ссылки на группу не имеют смысла.
        /// </summary>
        private void ClearGroupSegmentRefToGroup()
        {
            // Every channel child is visited. Each group segment gets an empty `GlobalId` and is
            // saved one by one.
            foreach (var child in GetChildren<ScsCanal>())
            {
                foreach (var group in child.GetChildren<ElGroupSegment>())
                {
                    group.GroupId = new GlobalId();
                    group.Save();
                }
            }
        }
    }
}
