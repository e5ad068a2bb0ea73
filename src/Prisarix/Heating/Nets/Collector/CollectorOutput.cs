/*
 * Models one outlet of a collector as a child data object that draws two parallel pipe stubs at
 * its X position along the collector. Rebuilding the default views resets the connection data,
 * then looks for the trace joined to this outlet's joint. It takes pipe ids and stub length from
 * that trace's threads, saves them, and sizes each stub by its thread's radius.
 * GenerateModelObjects reads the IsConnected flag left by that rebuild and emits the two stubs as
 * tube models only when no trace is attached. The outlet also reports its pipe for specifications
 * through the filter it is given.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Acad.BuildingModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.DB;
using Prisarix.Data;
using Prisarix.EBimTools.Attributes;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using static Prisarix.PipingDB.PipeProjectDatabase;
using Prisarix.Utils;
using Prisarix.WS;
using Prisarix.Utils.Point3d;
using Prisarix.Reflection;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Collector
{
    /// <summary>
    /// Отвод коллектора
    /// </summary>
    [EBimCombinedElementPart]
    [UgoType(6513, Text = HtNetsLocalizationDictionary.ОтводКоллектора_отопление_, Version = CollectorOutput.Version)]
    public sealed class CollectorOutput : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider, IBuildingModelObjectProvider
    {
        public const int Version = 7;

        /// <summary>
        /// Creates the object through the net's object factory on the given paper, then stores its
        /// zero-based index and its X coordinate along the collector.
        /// </summary>
        internal static CollectorOutput CreateInstance(int indexInCollector, double xPosition, IAcadNet net, int paperId)
        {
            var obj = net.ObjectFactory.CreateDo<CollectorOutput>(paperId);
            obj.IndexInCollector = indexInCollector;
            obj.XPosition = xPosition;
            return obj;
        }

        public override string TitleName
        {
            get
            {
                // The title uses a one-based number, so the outlet with IndexInCollector 0 is
                // titled with 1.
                return string.Format(HtNetsLocalizationDictionary.Отвод__0_.GetLocalizedString(), (IndexInCollector + 1));
            }
        }

        /// <summary>
        /// Определяет индекс отвода в коллекторе. Используется для корректной расстановки<br/>
        /// подключенных объектов при перезагрузке чертежей и при изменении количества отводов
        /// </summary>
        [UgoProperty]
        public int IndexInCollector { get; set; }
        [PropertyOrder(109)]
        [Property(Text = HtNetsLocalizationDictionary.НомерОтвода, Category = PlatformLocalizationDictionary.WaterSystems, ReadOnly = true)]
        public int DisplayIndexInCollector { get { return IndexInCollector + 1; } }

        /// <summary>
        /// Written during GetGraphicDefaultViewParts, which finds a trace for the outlet's joint.
        /// GenerateModelObjects trusts this value, so it is only current after the views have been
        /// rebuilt.
        /// </summary>
        [PropertyOrder(110)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.Подключен, Category = PlatformLocalizationDictionary.WaterSystems, ReadOnly = true)]
        public bool IsConnected { get; set; }

        private double _length;
        [PropertyOrder(111)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.ДлинаОдногоОтвода_Мм, Category = PlatformLocalizationDictionary.WaterSystems, ReadOnly = true)]
        public double Length
        {
            get => _length;
            // Every write is rounded to two decimals, so 12.3456 is stored as 12.35.
            set => _length = Math.Round(value, 2);
        }

        /// <summary>
        /// Catalogue id of the first stub's pipe, taken from the connected trace's first thread; -1
        /// when there is no trace.
        /// </summary>
        [UgoProperty]
        public int DbId { get; set; }

        /// <summary>
        /// Id from the trace's second thread; -1 when the trace has a single thread or after
        /// DropConnectionData.
        /// </summary>
        [UgoProperty]
        public int SecondDbId { get; set; }

        /// <summary>
        /// Start X of both stubs. ConnectionPointsUpdater rewrites it whenever it repositions this
        /// outlet's connection point.
        /// </summary>
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.XКоордината, Category = PlatformLocalizationDictionary.WaterSystems, Visible = false)]
        public double XPosition { get; set; }

        /// <summary>
        /// The four structure-editing capability flags all return false unconditionally.
        /// </summary>
        public bool IsCanAddToObj
        {
            get
            {
                return false;
            }
        }

        public bool IsCanRemoveObj
        {
            get
            {
                return false;
            }
        }

        public bool IsCanUpObj
        {
            get
            {
                return false;
            }
        }

        public bool IsCanDownObj
        {
            get
            {
                return false;
            }
        }


        public CollectorOutput(IAcadNet net) : base(net)
        {
        }

        [PropertyOrder(201)]
        [Property(Category = PlatformLocalizationDictionary.System, Text = HtNetsLocalizationDictionary.УсловноеОбозначениеПервогоШтуцера, ReadOnly = true)]
        public string OutputSystemPrp
        {
            get
            {
                // Resolves the display name of the system chosen by OutputSystemId.
                var waterSystemService = CwPlatform.ResolveNotNull<IWaterSystemService>();
                return waterSystemService.GetSystemNameById(OutputSystemId);
            }
        }

        [PropertyOrder(202)]
        [Property(Category = PlatformLocalizationDictionary.System, Text = HtNetsLocalizationDictionary.УсловноеОбозначениеВторогоШтуцера, ReadOnly = true)]
        public string SecondOutputSystemPrp
        {
            get
            {
                var waterSystemService = CwPlatform.ResolveNotNull<IWaterSystemService>();
                return waterSystemService.GetSystemNameById(SecondOutputSystemId);
            }
        }

        public int OutputSystemId
        {
            get
            {
                // Vertical output orientation gives the first stub the first feed system; any
                // other orientation gives it the first return system. It is 0 when the service
                // lists no such system.
                var system = ParentCollector.OutputOrientation == Orientation.Vertical
                    ? CwPlatform.ResolveNotNull<IWaterSystemService>().GetFeadSystems().FirstOrDefault()
                    : CwPlatform.ResolveNotNull<IWaterSystemService>().GetReturnSystems().FirstOrDefault();
                return system?.Id ?? 0;
            }
        }

        public int SecondOutputSystemId
        {
            get
            {
                // This mirrors OutputSystemId. Horizontal gives the second stub the feed system,
                // so a vertical collector pairs feed then return and a horizontal one pairs return
                // then feed. Any other orientation makes both stubs return.
                var system = ParentCollector.OutputOrientation == Orientation.Horizontal
                    ? CwPlatform.ResolveNotNull<IWaterSystemService>().GetFeadSystems().FirstOrDefault()
                    : CwPlatform.ResolveNotNull<IWaterSystemService>().GetReturnSystems().FirstOrDefault();
                return system?.Id ?? 0;
            }
        }

        /// <summary>
        /// Puts the outlet back to the not-connected state with -1 ids, so data from an earlier
        /// trace does not survive a view rebuild.
        /// </summary>
        public void DropConnectionData()
        {
            IsConnected = false;
            Length = 0;
            DbId = -1;
            SecondDbId = -1;
        }

        public Collector ParentCollector
        {
            // Null when the parent is not a Collector. The members below dereference it, so they
            // require a Collector parent.
            get { return ParentObject as Collector; }
        }

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            // The reset must come first. SetConnectionData only writes SecondDbId when a trace
            // exists, so without the reset an old value could remain.
            DropConnectionData();

            // A null joint, or a joint with no trace node, leaves trace null and IsConnected
            // false.
            var joint = ParentCollector.GetTraceJointForOutput(IndexInCollector);
            var trace = GetTraceForJoint(joint);
            IsConnected = trace != null;
            return Get3DViewsInternal(trace);
        }

        private List<IViewPart> Get3DViewsInternal(TbTrace trace)
        {
            var viewParts = new List<IViewPart>();

            GetOutputPoints(out var firstStartPoint, out var secondStartPoint, out var firstFinalPoint, out var secondFinalPoint);

            var firstSection = new SectionTraceViewPart(true) { UseConnectorHeight = false };
            var secondSection = new SectionTraceViewPart(true) { UseConnectorHeight = false };

            AddPointsToSection(firstSection, firstStartPoint, firstFinalPoint);
            AddPointsToSection(secondSection, secondStartPoint, secondFinalPoint);

            // Fills DbId, SecondDbId and Length from the trace and saves the object before the
            // sections are styled.
            SetConnectionData(trace);

            // Both stubs share the same connection-point index, which is derived from this
            // outlet's position among the parent's specification children.
            var cpIndex = GetCpIndex();

            firstSection.CpIndex = cpIndex;
            secondSection.CpIndex = cpIndex;

            var threadIdHelper = new ThreadIdHelper();

            // Each stub gets the layer, thread id and radius of its own system, so the two stubs
            // can differ in style.
            SetSettings(threadIdHelper, firstSection, OutputSystemId, trace);
            SetSettings(threadIdHelper, secondSection, SecondOutputSystemId, trace);

            viewParts.Add(firstSection);
            viewParts.Add(secondSection);

            return viewParts;
        }

        /// <summary>
        /// The first stub sits at +half the pipe spacing in Y and the second at -half, and both run
        /// from Z 0 down to -LengthOutputs. With XPosition 100, DistanceBetweenPipes 50 and
        /// LengthOutputs 200, the first stub runs (100,25,0) to (100,25,-200) and the second runs
        /// (100,-25,0) to (100,-25,-200).
        /// </summary>
        private void GetOutputPoints(out Point3d firstStartPoint, out Point3d secondStartPoint, out Point3d firstFinalPoint, out Point3d secondFinalPoint)
        {
            var startPoint = new Point3d(XPosition, 0, 0);

            var offset = ParentCollector.DistanceBetweenPipes / 2;
            var heightDifference = -ParentCollector.LengthOutputs;

            var x = startPoint.X;

            var secondPipeY = startPoint.Y + offset;
            var firstFinalZ = startPoint.Z;
            firstStartPoint = new Point3d(x, secondPipeY, firstFinalZ);

            var firstPipeY = startPoint.Y - offset;
            secondStartPoint = new Point3d(x, firstPipeY, firstFinalZ);

            var secondFinalZ = heightDifference;
            firstFinalPoint = new Point3d(x, firstStartPoint.Y, secondFinalZ);
            secondFinalPoint = new Point3d(x, secondStartPoint.Y, secondFinalZ);
        }

        private void AddPointsToSection(SectionTraceViewPart section, Point3d startPoint, Point3d finalPoint)
        {
            section.CurvePoints.AddRange(new[] { startPoint, finalPoint });
        }

        private void SetSettings(ThreadIdHelper threadIdHelper, SectionTraceViewPart section, int systemId, TbTrace trace)
        {
            var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(systemId);

            section.LayerName = system.Layer;
            section.ThreadId = threadIdHelper.GetThreadId(system.Name);

            // Without a trace there is no thread to size the stub from, so a radius of 12.5 is
            // used.
            if (trace == null)
            {
                section.SectionItem = new CircleSectionItem(12.5);
                return;
            }

            var thread = trace.GetThread(system.Id);
            // The trace may carry no thread for this system, in which case the same 12.5 default
            // applies.
            var radius = thread == null ? 12.5 : DbPipe.GetRadius(thread.DbId);
            section.SectionItem = new CircleSectionItem(radius);
        }

        /// <summary>
        /// Returns 2 plus the zero-based position of this object in the parent's list of
        /// specification children, so the first child gets 2. Returns -1 if this outlet is not
        /// among them.
        /// </summary>
        public int GetCpIndex()
        {
            foreach (var obj in ParentCollector.GetChildren<IDbSpecificationObject>())
            {
                if (obj == this)
                {
                    return 2 + ParentCollector.GetChildren<IDbSpecificationObject>().IndexOf(obj);
                }
            }

            return -1;
        }

        /// <summary>
        /// With threads present, Length is the distance from the lower thread height at the joint
        /// to the collector level. For example, heights 1200 and 1150 with Level 1000 give |1150 -
        /// 1000| = 150. Without threads, DbId becomes -1 and Length falls back to LengthOutputs.
        /// </summary>
        private void SetConnectionData(TbTrace trace)
        {
            if (trace is not null && trace.Threads != null && trace.Threads.Count > 0)
            {
                var joint = ParentCollector.GetTraceJointForOutput(IndexInCollector);

                DbId = trace.Threads[0].DbId;
                var firstHeight = trace.Threads[0].GetHeightByPosition(joint.AreaPosition);

                double secondLength;
                if(trace.Threads.Count > 1)
                {
                    SecondDbId = trace.Threads[1].DbId;
                    var secondHeight = trace.Threads[1].GetHeightByPosition(joint.AreaPosition);
                
                    secondLength = Math.Min(firstHeight, secondHeight);
                }
                else
                {
                    SecondDbId = -1;
                    secondLength = firstHeight;
                }

                Length = Math.Abs(secondLength - ParentCollector.Level);
            } 
            else
            {
                DbId = -1;
                Length = ParentCollector.LengthOutputs;
            }

            // Persists the connection data written above, so it is kept with the object.
            this.SaveMe();
        }

        private TbTrace GetTraceForJoint(TbJoint joint)
        {
            if (joint != null)
            {
                // Takes the first object attached to the joint's graph node. The result is null if
                // there is none or if it is not a trace.
                Net.WoHlGraphIterator.GetNodeObjects(out var objIds, out _, joint.AcId);
                if (objIds.Length != 0)
                {
                    return Net.OpenObject(objIds[0]) as TbTrace;
                }
            }
            return null;
        }

        protected override IDbObject EmptyDbRef() => global::Prisarix.WS.DbObjects.DbPipe.EmptyObjRef;

        /// <summary>
        /// Always one piece, and assignments are ignored.
        /// </summary>
        public double SpecCount
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        /// Always true and assignments are ignored, so only the filter can exclude the outlet from
        /// reports.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Reports the outlet's pipe piece as one catalogue object, unless the filter hides it.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(Prisarix.CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
        {
            var res = new List<IDbSpecificationObject>();
            if (!IsSpec || !specFiltersInfo.ShowObject(this))
            {
                return res;
            }

            // Looks up the catalogue pipe by DbId with the count of one; a null result yields an
            // empty list.
            var realSpecObject = Prisarix.CAE.Report.Specification.SpecTableCache.GetRealSpecObject(Net, typeof(global::Prisarix.WS.DbObjects.DbPipe), DbId, SpecCount);
            if (realSpecObject != null)
            {
                res.Add(realSpecObject);
            }

            return res;
        }

        public override Enum Image => Images.Ident_Main;

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var list = new List<IBuildingModelObject>();

            // A connected outlet contributes nothing, because its pipes come from the trace; this
            // relies on IsConnected set during the last view rebuild.
            if (IsConnected)
            {
                return list;
            }

            GetOutputPoints(out var firstStartPoint, out var secondStartPoint, out var firstFinalPoint, out var secondFinalPoint);

            list.AddRange(GetTubeModelObjects(firstStartPoint, firstFinalPoint, DbId, OutputSystemId));
            list.AddRange(GetTubeModelObjects(secondStartPoint, secondFinalPoint, SecondDbId, SecondOutputSystemId));

            return list;
        }


        /// <summary>
        /// Builds a single tube model owned by this outlet. It goes on the system's layer, gets a
        /// circular section sized from dbId, and runs from the start point to the end point.
        /// </summary>
        private IEnumerable<IBuildingModelObject> GetTubeModelObjects(Point3d startPoint, Point3d endPoint, int dbId, int systemId)
        {
            var result = new List<IBuildingModelObject>();

            var viewCreator = new TubeModelDwgViewCreator();

            var model = new TubeModel(AcId, viewCreator, dbId)
            {
                Layer = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(systemId).GetLayer()
            };

            var sectionViewPart = new SectionTraceViewPart(true)
            {
                SectionItem = new CircleSectionItem(DbPipe.GetRadius(dbId)),
                UseConnectorHeight = false
            };

            model.ViewParts.Add(sectionViewPart);
            model.AddPoint(startPoint);
            model.AddPoint(endPoint);

            model.SystemId = systemId;

            result.Add(model);

            return result;
        }
    }
}
