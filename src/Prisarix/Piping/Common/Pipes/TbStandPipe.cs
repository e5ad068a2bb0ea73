/*
 * Models a riser as a vertical trace. Its services are resolved from the platform container when
 * it is built, and its designation, water system and heights drive its drawing and its links to
 * other objects. The designation is stored in TrunkName and copied into the base title; a riser
 * with no parent structure also adds it to the shared names cache. When SystemId changes, the
 * PropertyChanged handler renames the twin-riser owner, if there is one, and re-raises Image.
 * Loading runs the base load and then moves the children of any TbStandPipeFloor child into the
 * riser's own content. The 3D view, spec count, connection list and bridge segment are all derived
 * from the children in ContentList, and the cut and copy operations write their results back
 * through the save calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Net;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.Caches;
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Стояк внутренней системы канализации
    /// </summary>
    [VerticalStructureNamesCache]
    [NoteTable(Text = CadToolwareLocalizationDictionary.ОбозначениеСтояка)]
    [UgoType(6009, Version = Version, Text = CadToolwareLocalizationDictionary.ОбозначениеСтояка)]
    public sealed class TbStandPipe : TbVerticalTrace, ITbStandPipe, IMovableStandPipe, IVerticalStructureObject, INameProvider, IComparable<IVerticalStructureObject>
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 21;

        /// <summary>
        /// These services are resolved once in the constructor with CwPlatform.ResolveNotNull and
        /// are never reassigned, so every later call shares the same instances.
        /// </summary>
        private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;
        readonly IUgoTypes _ugoTypes;
        readonly IUgoBaseComponent _ugoBaseComponent;
        readonly IWoObjectFactory _woObjectFactory;
        readonly IAcadNetService _acadNetService;
        readonly IWaterSystemService _waterSystemService;

        /// <summary>
        /// Конструктор
        /// </summary>
        public TbStandPipe(IAcadNet net)
            : base(net)
        {
            _verticalStructureNamesCache = CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
            _acadNetService = CwPlatform.ResolveNotNull<IAcadNetService>();
            _waterSystemService = CwPlatform.ResolveNotNull<IWaterSystemService>();

            // This goes through the TitleName override below, so the default designation also
            // lands in TrunkName, and in the names cache when ParentObject is null. That is why
            // the cache must already be resolved above.
            TitleName = CadToolwareLocalizationDictionary.ОбозначениеСтояка.GetLocalizedString();

            // SystemId is assigned before the PropertyChanged handler is attached, so this default
            // value does not run UpdateSystem.
            SystemId = _waterSystemService.GetDefaultSystemId();
            
            PropertyChanged += (sender, e) =>
                               {
                                   // Only the property name "SystemId" is handled, and the string
                                   // has to match the name raised when that property changes.
                                   switch (e.PropertyName)
                                   {
                                       case "SystemId":
                                           UpdateSystem();
                                           break;
                                   }
                               };
        }

        public override bool IsDownFixed
        {
            get { return true; }
        }

        public override bool IsUpFixed
        {
            get { return true; }
        }

        public override double DownHeight => base.DownHeight;

        public override double UpHeight => base.UpHeight;

        private void UpdateSystem()
        {
            // Обновление Имени сдвоенных стояков при смене системы.
            (MainOwner as TbTwinStandPipe)?.RenameStandPipes();

            // Image is computed from SystemId, so listeners need this notification to fetch the
            // new icon.
            NotifyPropertyChanged("Image");
        }

        /// <summary>
        /// Загрузка обьекта
        /// </summary>
        public override void Load()
        {
            // The converter runs after the base load and works on whatever ContentList holds at
            // that point.
            base.Load();
			TbStandPipeFloorConverter.Convert(this);
        }

        protected override void Redraw2D()
        {
            // Graphics are marked visible before the system lookup, so a riser whose SystemId
            // resolves to no system returns here without drawing anything new.
            WoGraphicContext.IsWoGraphicsVisible = true;

            ThreadIdHelper threadIdHelper = new ThreadIdHelper();
            IWsSystemBaseSettings system = _waterSystemService.GetSystem(SystemId);
            if (system == null)
            {
                return;
            }
            // The largest pipe diameter sizes the single tube drawn at the local origin on
            // LayerName. The zero-length line that follows carries the thread id derived from the
            // system's name.
            double pipeMaxDiameter = GetPipeMaxDiameter(null);
            DrawSingleTube(default(Point3d), LayerName, pipeMaxDiameter);
            WoGraphicContext.WoGraphicsAddLine(default(Point3d), default(Point3d), LayerName,
                                               threadIdHelper.GetThreadId(system.Name), false, -1, true);
        }


        /// <summary>
        /// Получение номера
        /// </summary>
        /// <returns>номер</returns>
        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Пустой элемент БД
        /// </summary>
        /// <returns>IDbObject</returns>
        protected override IDbObject EmptyDbRef()
        {
            return WS.DbObjects.DbPipe.EmptyObjRef;
        }

        [PropertyAttribute(Category = PlatformLocalizationDictionary.ОсновныеСвойства,
            Text = PipingCommonLocalizationDictionary.ОбозначениеСтояка,
            Description = PipingCommonLocalizationDictionary.ОбозначенеиеСтоякаНаПланахИСхемах)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.IsMainOwnerAreTbTwinStandPipe))]
        [PropertyOrder(100)]
        [UgoProperty]
        [TypeConverter(typeof(VerticalStructureNamesConverter))]
        public override string TitleName
        {
            // Reads come from TrunkName, so the base title is only a copy that the setter keeps in
            // step.
            get { return TrunkName; }
            set
            {
                TrunkName = value;
                base.TitleName = value;

                //Если стояк не является частью структуры, его обозначения добавляются в кеш
                if (ParentObject == null)
                {
                    _verticalStructureNamesCache.Add(value);
                }
            }
        }

        [UgoProperty]
        [NoteField(Text = PipingCommonLocalizationDictionary.ОбозначениеСтояка)]
        public string TrunkName { get; set; }

        [Property(Category = PlatformLocalizationDictionary.ВысотныеОтметки,
                  Text = PlatformLocalizationDictionary.НиженняяТочкаМестаВыпускаСтояка)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.PipeIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly))]
        [PropertyOrder(302)]
        public double PipeHeightDown
        {
            get { return LowEndHeightMm; }
            set
            {
                // A lower end above the current upper end is ignored, but an equal value is
                // accepted. For example, with PipeHeightUp at 3000, setting 3200 leaves
                // LowEndHeightMm as it is and skips UpdateStructure.
                if (PipeHeightUp < value) { return; }
                LowEndHeightMm = value;
                UpdateStructure();
            }
        }

        [Property(Category = PlatformLocalizationDictionary.ВысотныеОтметки,
                  Text = PlatformLocalizationDictionary.ВерхняяТочкаМестаВыпускаСтояка)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.PipeStandTypeNotSingleAndNotDownAndHeightsIsReadOnly))]
        [PropertyOrder(301)]
        public double PipeHeightUp
        {
            get { return UpEndHeightMm; }
            set
            {
                // This mirrors the check on the lower end. With PipeHeightDown at 0, setting -100
                // is dropped. When raising both ends, set PipeHeightUp first; when lowering both,
                // set PipeHeightDown first.
                if (PipeHeightDown > value) { return; }
                UpEndHeightMm = value;
                UpdateStructure();
            }
        }

        public override Enum Image
        {
            get
            {
                IWsSystemBaseSettings system = _waterSystemService.GetSystem(SystemId);
                // In the Cae application only the FeadSystem flag matters, choosing the red or the
                // plain riser icon. Elsewhere the icon comes from the system's water system type.
                if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Cae)
                {
                    if (system != null && system.FeadSystem)
                    {
                        return Images.RedStandPipe;
                    }
                    return Images.StandPipe;
                }
                // Outside Cae, a null system also falls back to the plain icon.
                if (system == null)
                {
                    return Images.StandPipe;
                }
                return WsSystemConfigurationSettings.ImageBySystem(system.WaterSystemType);
            }
        }

        /// <summary>
        /// Нужно ли отображать двумерное УГО на чертеже или нет.
        /// </summary>
        public override bool Show2DUgo => false;

        protected override List<IViewPart> GetSubObjectGraphics()
        {
            // The views of all descendants are gathered first and the axes are appended. The whole
            // list is then shifted by -DownHeight, so the caller receives scene coordinates.
            List<IViewPart> addViews = GetStructure3DViews(this);

            // Отображение осей 
            addViews.AddRange(StandPipeAxisGenerator.GetAxes(this));

            // Приводим к абсолютным координатам сцены
            addViews.ForEach((r) => { r.Move(0, 0, -DownHeight); });

            GlobalId[] ids;
            // The net's linker re-checks the connection nodes of this object's AcId every time the
            // graphics are rebuilt.
            Net.WoHlGraphIterator.GetConnectionNodes(out ids, AcId);
            Net.ObjectLinker.CheckNodes(ids);

            return addViews;
        }

        /// <summary>
        /// This is a depth-first walk: each non-null child contributes its own views and then those
        /// of its subtree, in ContentList order. Null children are skipped, and an object with no
        /// children yields an empty list.
        /// </summary>
        List<IViewPart> GetStructure3DViews(IAcadObject obj)
        {
            List<IViewPart> views = new List<IViewPart>();

            if (obj.ContentList.Count == 0)
            {
                return views;
            }            

            foreach (IAcadObject acadObject in obj.ContentList)
            {
                if (acadObject == null) { continue; }

                views.AddRange(acadObject.Get3DView());
                views.AddRange(GetStructure3DViews(acadObject));
            }

            return views;
        }

        protected override void OnRecalcView()
        {
            // Heights are taken from the floor and persisted before the structure, and then the
            // base view, are rebuilt from them.
            SetFloorHeights(this);
            SaveMe();
            UpdateStructure();

            base.OnRecalcView();
        }

        //IMovableStandPipe
        #region Implementation of IMovableStandPipe

        /// <summary>Количество</summary>
        public override double SpecCount
        {
            get
            {
                // The result is the base count minus the lengths of every
                // TbVerticalCuttingPipePart child. For example, a base of 12 with cut parts of 2
                // and 1.5 gives 8.5. Writes to the setter have no effect.
                double count = base.SpecCount;
                return ContentList.OfType<TbVerticalCuttingPipePart>().
                    Aggregate(count, (current, traceSegment) => current - traceSegment.Length);
            }
            set { }
        }

        /// <summary>
        /// Label, PostName and INameProvider.Name are all aliases of TitleName, so writing any of
        /// them goes through the TitleName setter and its cache rule.
        /// </summary>
        string IMovableStandPipe.Label
        {
            get { return TitleName; }
            set { TitleName = value; }
        }

        public IMovableStandPipe CreateCopy(bool copyOwnerData)
        {
            // The copy is created through the object factory from the first UGO entry registered
            // for this type. The method returns null if the factory result is not an
            // IMovableStandPipe.
            int ugoTypeId = _ugoTypes.GetTypeId(typeof (TbStandPipe));

            WoUgoData ugo = _ugoBaseComponent.UgoList.FirstOrDefault(ugo => ugo.UgoElemTypeId == ugoTypeId);
            if (!(_woObjectFactory.CreateObject(Net, ugo, typeof(TbStandPipe)) is IMovableStandPipe standPipe))
            {
                return null;
            }

            if (standPipe is TbStandPipe tbStandPipe)
            {
                // When copyOwnerData is true the children are copied as well; when it is false,
                // only the riser itself is copied.
                if (copyOwnerData)
                {
                    CopyAcadObject.Do(this, tbStandPipe);
                }
                else
                {
                    CopyAcadObjectWithoutChildren.Do(this, tbStandPipe);
                }
                tbStandPipe.UpdateStructure();

                // The database link comes from this riser. LayerName is assigned after
                // SetLayerForObject, so the copy keeps the original's layer name, and the copy is
                // saved.
                tbStandPipe.DbId = DbId;
                tbStandPipe.Db = Db;
                _waterSystemService.SetLayerForObject(tbStandPipe, tbStandPipe.SystemId);
                tbStandPipe.LayerName = LayerName;
                tbStandPipe.Save();
            }

            return standPipe;
        }

        public void SetFloorContour(TbFloorContour floorContour)
        {
            // Contours are added without a duplicate check. RoomContour later picks the first
            // entry here that is not a main contour.
            AreaContours.Add(floorContour);
        }

        public void MoveStandPipe(IMovableStandPipe origStandPipe, Point3d origMarkerPoint, Point3d markerPoint, bool isNew)
        {
            // Any IMovableStandPipe that is not a TbStandPipe is ignored.
            if (origStandPipe.GetType() != typeof(TbStandPipe))
            {
                return;
            }

            // The riser keeps the offset the original had from its marker. For example, an
            // original at (10,5,0) with its marker at the origin, moved to a marker at (100,0,0),
            // puts this riser at (110,5,0).
            Point3d point = markerPoint + ((TbStandPipe)origStandPipe).AreaPosition - origMarkerPoint;
            MoveToPosition(point);
        }

        public void CutUpStandPipe()
        {
            // Both cut methods ask the level data provider for cut heights at the main joint, and
            // a null result leaves the riser untouched.
            IJointObject mainObjectJoint = _acadNetService.GetMainObjectJoint(this);
            var data = VosVerticalBuilderFactory.LevelDataProvider.InitCut(this, mainObjectJoint as IAcadJoint);
            if (data == null)
            {
                return;
            }
            double newHeight = data.CutHeightUp;
            // The new top is applied only if it stays above the bottom. The setter would also
            // reject it otherwise, but this check skips the save and the view update as well.
            if (PipeHeightDown < newHeight)
            {
                PipeHeightUp = newHeight;
                SaveMe();
                UpdateView(false);
            }
        }

        public void CutDownStandPipe()
        {
            IJointObject mainObjectJoint = _acadNetService.GetMainObjectJoint(this);
            var data = VosVerticalBuilderFactory.LevelDataProvider.InitCut(this, mainObjectJoint as IAcadJoint);
            if (data == null)
            {
                return;
            }
            double newHeight = data.CutHeightDown;
            // This mirrors the upper cut. With a top at 3000, a CutHeightDown of 500 moves the
            // bottom to 500, while a cut height of 3000 or more changes nothing.
            if (PipeHeightUp > newHeight)
            {
                PipeHeightDown = newHeight;
                SaveMe();
                UpdateView(false);
            }
        }

        #endregion Implementation of IMovableStandPipe

        #region Implementation of IVerticalStructureObject

        public int CompareTo(IVerticalStructureObject other)
        {
            // Ordering is reversed, so higher floors sort first; a riser without a floor sorts
            // first, and two risers without a floor are equal.
            if (FloorContour == null)
            {
                return other.FloorContour == null ? 0 : -1;
            }
            if (other.FloorContour == null)
            {
                return 1;
            }

            // FloorContour must implement IComparable, or this cast throws InvalidCastException.
            return ((IComparable)FloorContour).CompareTo(other.FloorContour) * -1;
        }

        /// <summary>Обозначение</summary>
        public string PostName
        {
            get { return TitleName; }
            set { TitleName = value; }
        }

        string INameProvider.Name
        {
            get { return TitleName; }
        }

        public IEnumerable<VerticalStructureConnectionInfo> Connections
        {
            get
            {
                List<VerticalStructureConnectionInfo> listConnectionInfo = new List<VerticalStructureConnectionInfo>();

                // The walk goes through ContentList in order, remembering the latest vertical part
                // and linkup. Each linkup yields one connection info built against the previous
                // linkup, and it is kept only if it draws a connection or a trace. Absolute
                // heights add the floor's absolute height, or 0 when there is no floor.
                double prevFloorHeight = this.FloorContour?.FloorAbsolutHeight ?? 0;

                TbVerticalPipeLinkup prevLinkup = null;
                IVerticalPart prevPart = null;
                foreach (VsDataObject obj in ContentList.OfType<VsDataObject>())
                {
                    if (obj is IVerticalPart part)
                    {
                        prevPart = part;
                    }
                    else if (obj is TbVerticalPipeLinkup linkup)
                    {
                        VerticalStructureConnectionInfo connectionInfo = CreateConnectionInfo(linkup, prevLinkup, prevFloorHeight, prevPart);
                        // The previous linkup advances even when this connection is not kept, so
                        // the next length is measured from this linkup.
                        prevLinkup = linkup;
                        if (connectionInfo.DrawConnection || connectionInfo.DrawTrace)
                        {
                            listConnectionInfo.Add(connectionInfo);
                        }
                    }
                }
                return listConnectionInfo;
            }
        }

        public void UpdateHeightByFloor()
        {
            SetFloorHeights(this);
        }

        #endregion Implementation of IVerticalStructureObject

        #region Implement ITbStandPipe

        /// <summary>
        /// Трубопроводный элемент стояка внутренней системы канализации
        /// </summary>
        [UgoProperty(DefValue = VerticalStandType.UpDown)]
        public VerticalStandType StandType { get; set; }

        #endregion Implement ITbStandPipe
        
        #region Представление

        private VerticalStructureConnectionInfo CreateConnectionInfo(TbVerticalPipeLinkup linkup, TbVerticalPipeLinkup prevLinkup, double absoluteHeight, IVerticalPart prevPart)
        {
            double height = linkup.Height;

            // The first argument is the previous linkup's height minus this one, which is 0 for
            // the first linkup. For example, linkups at 2800 and then 1200 give 1600 for the
            // second, with an absolute height of 1200 + 6000 = 7200 on a floor at 6000.
            VerticalStructureConnectionInfo connectionInfo = new VerticalStructureConnectionInfo((prevLinkup?.Height ?? height) - height, height, height + absoluteHeight)
                                                                 {
                                                                     DrawConnection = linkup.ConnectedWithTrace
                                                                 };
            // A trace is drawn only when Length is positive.
            connectionInfo.DrawTrace = connectionInfo.Length > 0;

            // The connection is flagged when the nearest vertical part before this linkup in
            // ContentList is a cutting part.
            if (prevPart is TbVerticalCuttingPipePart)
            {
                connectionInfo.CuttingPart = true;
            }

            return connectionInfo;
        }

        #endregion Представление

        #region Implementation of IConnectionCreator

        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var objects = base.GenerateModelObjects(context);

            // Every tube model produced by the base is tagged with this riser's TrunkName.
            foreach (TubeModel tubeModel in objects.OfType<TubeModel>())
            {
                tubeModel.StandPipeName = TrunkName;
            }

            return objects;
        }

        #endregion

        public bool IsAllowedConnection(int verticalTraceSystemId, int horizontalTraceSystemId)
        {
            return TbStandPipeConnectionResolver.IsAllowedConnection(this, verticalTraceSystemId, horizontalTraceSystemId);
        }

        public override VerticalStructJointBehaviour VerticalStructJointRequired => VerticalStructJointBehaviour.Required;

        public IBuildingModelContour RoomContour
        {
            // This is the first area contour not flagged as main, cast to IBuildingModelContour.
            // It is null if there is no such contour or if that contour is not of that type.
            get { return AreaContours.FirstOrDefault(contour => !contour.MainContour) as IBuildingModelContour; }
        }

        public ITraceSegment BridgeSegment
        {
            // If no TraceSegment child exists, one is created, attached and saved, so reading this
            // property can modify and save the riser.
            get
            {
                TraceSegment traceSegment = ContentList.FirstOrDefault(child => child is TraceSegment) as TraceSegment;
                if (traceSegment != null)
                {
                    return traceSegment;
                }

                return CreateBridgeSegment();
            }
        }

        private ITraceSegment CreateBridgeSegment()
        {
            // The segment is created on this object's paper id, added as a child and saved at
            // once, so the next read finds it.
            var traceSegment = Net.ObjectFactory.CreateDo<TraceSegment>(AcId.paperId);
            AddChild(traceSegment);
            Save();

            return traceSegment;
        }
    }
}
