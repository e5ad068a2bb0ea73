/*
 * Models the vertical section of a trace. It stores the low and high end heights in millimetres
 * above the floor, and derives absolute levels, lengths and formatted note values from them.
 * Graphics and building-model objects follow one path: heights, center height and
 * TraceVerticalShift form a SegmentParameters, GetCanalGeomParams turns it into canal geometry,
 * and a single vertical line part stands in when the canal yields nothing. Orientation comes from
 * connected horizontal traces found through the net's graph iterator. Subclasses supply the
 * vertical-structure types and the horizontal-trace resolver, and UpdateStructure hands the object
 * to the shared vertical builder.
 */
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Cad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Properties;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Controls;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Localization;

namespace Prisarix.Acad
{
    /// <summary>
    /// Вертикальный участок трассы
    /// </summary>
    [NoteTable(Text = CadToolwareLocalizationDictionary.ВертикальныеУчасткиТрасс)]
    public abstract class AcadVerticalCanalTrace : AcadNode, ITraceVertical, IAcadVerticalCanalTrace
    {
        #region Nested types
        #endregion

        #region Constants
        #endregion

        #region Properties

        /// <summary>
        /// Название
        /// </summary>
        [UgoProperty]
        public string TraceName { get; set; } = string.Empty;

        #endregion

        #region Constructors
        protected AcadVerticalCanalTrace(IAcadNet net) : base(net)
        {

        }
        #endregion

        #region IVerticalStructure implementation

        public abstract List<IJointObject> GetVerticalStructMainObjectJoints();

        #endregion

        #region Static members
        #endregion

        #region Implementation

        #endregion

        #region Members 

        /// <summary>
        /// AcadVerticalTrace declares its own Version constant with the same value, which hides
        /// this one when accessed through that type.
        /// </summary>
        public const int Version = 4;

        #endregion

        #region Properties
        /// <summary>
        /// Элемент трассы
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.Канал_Короб_Лотки_Труба__Выноска_)]
        public ICanalObject TraceCanal => GetChild<ICanalObject>();

        /// <summary>
        /// Сегменты вертикального участка трассы
        /// </summary>
        public List<ITraceSegment> Segments => GetChildrenRecursively<ITraceSegment>();

        /// <summary>
        /// Контур этажа, на котором находится вертикальный участок большой трассы
        /// </summary>
        public virtual IBuildingModelFloorContour? FloorContour => this.GetContour<IBuildingModelFloorContour>();

        /// <summary>
        /// The setter acts only when the new value differs from UpEndHeightMm by more than the
        /// epsilon. In that case the object is marked modified first and then the value is stored,
        /// so assigning an equal value leaves the object unmodified.
        /// </summary>
        public virtual double UpHeight
        {
            get => UpEndHeightMm;
            set
            {
                if (!UpEndHeightMm.EqualsWithEpsilon(value))
                {
                    Modify();
                    UpEndHeightMm = value;
                }
            }
        }

        /// <summary>
        /// Same rule as UpHeight, applied to LowEndHeightMm: the object is modified and the value
        /// stored only when the difference exceeds the epsilon.
        /// </summary>
        public virtual double DownHeight
        {
            get => LowEndHeightMm;
            set
            {
                if (!LowEndHeightMm.EqualsWithEpsilon(value))
                {
                    Modify();
                    LowEndHeightMm = value;
                }
            }
        }


        #region Low end

        /// <summary>
        /// Exposes the low end in the unit given by ConverHeightFrom, which by default divides the
        /// millimetre value by MmInM. The setter converts back through ConverHeightTo, so both
        /// directions follow any override.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double LowEndHeight
        {
            get => ConverHeightFrom(LowEndHeightMm);
            set => LowEndHeightMm = ConverHeightTo(value);
        }

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаОтПолаНижнейТочки_Мм_Выноска_)]
        public virtual double LowEndHeightMm { get; set; }

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаОтПолаНижнейТочки_М_Выноска_)]
        public double LowEndHeightM => LowEndHeightMm / MmInM;

        /// <summary>
        /// Adds the floor contour's absolute height to the floor-relative low end, for example 300
        /// + 3000 = 3300. With no contour the floor counts as 0, so the result equals
        /// LowEndHeightMm.
        /// </summary>
        public double LowEndAbsoluteLevel => LowEndHeightMm + (FloorContour?.FloorAbsolutHeight ?? 0);

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотнаяОтметкаНижнейТочки_Выноска_)]
        public string LowEndAbsoluteLevelFormated => HeightFormatUtils.GetFormatedAbsolutHeight(LowEndAbsoluteLevel);

        /// <summary>
        /// Sends the floor-relative millimetre value through the same formatter that is used for
        /// absolute levels.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаНижнейТочки_Мм_Выноска_)]
        public string LowEndHeightFormated => HeightFormatUtils.GetFormatedAbsolutHeight(LowEndHeightMm);

        #endregion

        #region Up end

        /// <summary>
        /// Mirror of LowEndHeight for the upper end, converting through the same virtual pair.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double UpEndHeight
        {
            get => ConverHeightFrom(UpEndHeightMm);
            set => UpEndHeightMm = ConverHeightTo(value);
        }

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаОтПолаВерхнейТочки_Мм_Выноска_)]
        public virtual double UpEndHeightMm { get; set; }

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаОтПолаВерхнейТочки_М_Выноска_)]
        public double UpEndHeightM => UpEndHeightMm / MmInM;

        /// <summary>
        /// Upper-end counterpart of LowEndAbsoluteLevel, with the same fallback to 0 when there is
        /// no floor contour.
        /// </summary>
        public double UpEndAbsoluteLevel => UpEndHeightMm + (FloorContour?.FloorAbsolutHeight ?? 0);

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотнаяОтметкаВерхнейТочки_Выноска_)]
        public string UpEndAbsoluteLevelFormated => HeightFormatUtils.GetFormatedAbsolutHeight(UpEndAbsoluteLevel);

        [NoteField(Text = CadToolwareLocalizationDictionary.ВысотаВерхнейТочки_Мм_Выноска_)]
        public string UpEndHeightFormated => HeightFormatUtils.GetFormatedAbsolutHeight(UpEndHeightMm);
        #endregion

        /// <summary>
        /// Длина вертикального участка трассы.
        /// </summary>
        [PropertyOrder(199)]
        [Property(Text = PlatformLocalizationDictionary.Длина,
            Category = PlatformLocalizationDictionary.Общие,
            ReadOnly = true)]
        public virtual double Length { get => Math.Round(UpEndHeightMm - LowEndHeightMm, 2); set { } }

        /// <summary>
        /// Длина вертикального участка трассы в метрах 
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Длина_Метры)]
        public double LengthInMeters => Math.Round(Length / MmInM, 2);

        /// <summary>
        /// Длина вертикального участка трассы в миллиметрах
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Длина_Миллиметры)]
        public double LengthInMm => Math.Round(Length, 2);

        /// <summary>
        /// Resolved from CwPlatform on first access and cached in the field below, so every later
        /// call reuses the same selector.
        /// </summary>
        private ISameTraceSelectionner SameTraceSelectionner =>
            _sameTraceSelectionner ?? (_sameTraceSelectionner = CwPlatform.ResolveNotNull<ISameTraceSelectionner>());

        private ISameTraceSelectionner? _sameTraceSelectionner;

        /// <summary>
        /// Both fixed flags map onto IsDownFixed and IsUpFixed, which stay false unless a subclass
        /// overrides them.
        /// </summary>
        bool ITraceVertical.IsFixedDown => IsDownFixed;

        bool ITraceVertical.IsFixedUp => IsUpFixed;

        public virtual string Name => TitleName;

        /// <summary>
        /// Returns null unless a subclass overrides GetFarLinkTrace. The as-cast also gives null
        /// when the returned object is not an ITraceVertical.
        /// </summary>
        [Obsolete]
        ITraceVertical ITraceVertical.GetFarLink(bool isUpLevel) => GetFarLinkTrace(isUpLevel) as ITraceVertical;

        [Obsolete]
        protected virtual IAcadObject? GetFarLinkTrace(bool isUpLevel) => null;

        /// <summary>
        /// When the content list holds vertical-structure joint objects, data joints are gathered
        /// one level down inside each of them and direct IDataJoint children are ignored. Otherwise
        /// the direct IDataJoint children are returned. A new list is built on every access.
        /// </summary>
        public IReadOnlyList<IDataJoint> Joints
        {
            get
            {
                var tsxObjects = ContentList.OfType<IVerticalStructObjectJoint>().ToList();
                if (tsxObjects.Count == 0)
                {
                    return ContentList.OfType<IDataJoint>().ToList();
                }

                return tsxObjects.SelectMany(j => ((IAcadObject)j).ContentList.OfType<IDataJoint>()).ToList();
            }
        }

        public virtual bool IsUpFixed => false;

        public virtual bool IsDownFixed => false;

        /// <summary>
        /// Does nothing for Single stands, for stands without a floor contour that auto-sets stand
        /// heights, or for stands that are not AcadVerticalCanalTrace. Example: an Up stand with
        /// UpEndHeightMm 2800 on a floor with FloorHeight 3000 gets 3000 on the upper end, keeps
        /// its low end, and is saved.
        /// </summary>
        protected static void SetFloorHeights(IVerticalStructureObject stand)
        {
            if (stand.StandType == VerticalStandType.Single)
            {
                return;
            }

            var floorContour = stand.GetContour<IBuildingModelFloorContour>();

            if (floorContour == null || !floorContour.IsAutoSetStandHeight)
            {
                return;
            }

            if (stand is not AcadVerticalCanalTrace acadVerticalCanalTrace)
            {
                return;
            }

            bool isModify = false;

            // Every type except Down snaps the upper end to the floor height. Writing the Mm
            // property directly bypasses the UpHeight setter and its Modify call, so SaveMe below
            // is what persists the change.
            if (stand.StandType != VerticalStandType.Down)
            {
                if (!acadVerticalCanalTrace.UpEndHeightMm.EqualsWithEpsilon(floorContour.FloorHeight))
                {
                    acadVerticalCanalTrace.UpEndHeightMm = floorContour.FloorHeight;
                    isModify = true;
                }
            }

            if (stand.StandType != VerticalStandType.Up)
            {
                // Compares against double.Epsilon, so any nonzero low end, however small, is reset
                // to 0 for every type except Up.
                if (Math.Abs(acadVerticalCanalTrace.LowEndHeightMm) > double.Epsilon)
                {
                    acadVerticalCanalTrace.LowEndHeightMm = 0;
                    isModify = true;
                }
            }

            // SaveMe runs only when at least one end actually changed.
            if (isModify)
            {
                ((IAcadObject)stand).SaveMe();
            }
        }

        /// <summary>
        /// Level values are compared exactly, so levels that differ only by rounding noise remain
        /// separate entries.
        /// </summary>
        protected List<double> GetTracesLevels()
        {
            return GetHorizontalTracePipes().Select(pipe => pipe.Level).Distinct().ToList();
        }


        /// <summary>
        /// Takes every graph node the iterator reports for this object's AcId and opens it as a
        /// joint. The resolver then collects the matching horizontal pipes, and results from all
        /// nodes are concatenated without deduplication.
        /// </summary>
        protected List<AcadLevelPipe> GetHorizontalTracePipes()
        {
            var objects = new List<AcadLevelPipe>();
            Net.WoHlGraphIterator.GetNodes(out var ids, AcId);
            foreach (var id in ids)
            {
                var connedtedJoint = Net.OpenObject(id) as IAcadJoint;

                objects.AddRange(HorizontalTraceResolver.GetHorizontalTracePipes(this, connedtedJoint));
            }

            return objects;
        }

        /// <summary>
        /// The segment's lower height serves as both the down height and the center height. Each
        /// end flag asks the selector whether the same trace continues among the given pipes at
        /// that end's height. A null segment or pipe list throws.
        /// </summary>
        protected SegmentParameters CreateSegmentParameters(VerticalStructSegment segment, double shiftZ,
            IReadOnlyList<AcadLevelPipe> horizontalTracePipes)
        {
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
            Guard.ThrowIf.Argument.IsNull(horizontalTracePipes, nameof(horizontalTracePipes));

            return new SegmentParameters(segment.HeightUp, segment.HeightDown, segment.HeightDown, shiftZ)
            {
                IsDownEndContinuedBySameCanal = SameTraceSelectionner.HasSameTraceAtLevel(horizontalTracePipes, segment.HeightDown, segment),
                IsUpEndContinuedBySameCanal = SameTraceSelectionner.HasSameTraceAtLevel(horizontalTracePipes, segment.HeightUp, segment)
            };
        }

        /// <summary>
        /// Collects connection-point object ids from every node and removes duplicates with a
        /// linear Contains check while keeping first-seen order. GetFirstConnectedTrace relies on
        /// that order, because it takes the first id.
        /// </summary>
        private List<GlobalId> GetTraceIds()
        {
            Net.WoHlGraphIterator.GetNodes(out var ids, AcId);
            var traceIds = new List<GlobalId>();
            foreach (var id in ids)
            {
                Net.WoHlGraphIterator.GetNodeObjects(out var connectPointIds,
                    out _,
                    id);

                foreach (var cpId in connectPointIds)
                {
                    if (!traceIds.Contains(cpId))
                    {
                        traceIds.Add(cpId);
                    }
                }
            }

            return traceIds;
        }

        /// <summary>
        /// Without a canal there is nothing to draw. Otherwise the current end heights and the 3D
        /// center height drive the same path that is used for segments.
        /// </summary>
        protected override List<IViewPart> GetSubObjectGraphics()
        {
            if (TraceCanal == null)
            {
                return new List<IViewPart>();
            }

            return GetVerticalTraceViewParts(TraceCanal,
                new SegmentParameters(UpHeight, DownHeight, GetCenter3DHeight(), TraceVerticalShift));
        }

        /// <summary>
        /// Becomes ShiftZ, which lowers both ends of the drawn curve or line by this amount. The
        /// default is 0.
        /// </summary>
        protected virtual double TraceVerticalShift => 0.0;

        /// <summary>
        /// Gathers the 3D views of every descendant in the content tree. The default offset is the
        /// zero vector, which leaves the parts in place.
        /// </summary>
        protected virtual List<IViewPart> GetStructure3DViews(Point3d offsetVec = default)
        {
            return new List<IViewPart>(GetStructureObject3DViews(offsetVec, this));
        }

        /// <summary>
        /// This walks the whole content tree depth-first and moves each part by offsetVec. A null
        /// child is skipped.
        /// </summary>
        protected static IEnumerable<IViewPart> GetStructureObject3DViews(Point3d offsetVec, IAcadObject acadObj)
        {
            var viewParts = new List<IViewPart>();
            foreach (var acadObject in acadObj.ContentList)
            {
                if (acadObject != null)
                {
                    // Each non-null child is cast to I3DObjectView, and its parts are moved before
                    // being added.
                    var newViewParts = ((I3DObjectView)acadObject).Get3DView();
                    foreach (var viewPart in newViewParts)
                    {
                        viewPart.Move(offsetVec.X, offsetVec.Y, offsetVec.Z);
                    }
                    viewParts.AddRange(newViewParts);
                    // The recursion adds descendants' parts after the child's own. Each level
                    // moves only the parts it produced itself, so every part is shifted exactly
                    // once.
                    viewParts.AddRange(GetStructureObject3DViews(offsetVec, acadObject));
                }
            }

            return viewParts;
        }

        /// <summary>
        /// A segment whose ends are equal within the epsilon has no graphics. Otherwise canal
        /// geometry is used, with a lone line part as the fallback. Example: Up 3000, Down 0,
        /// ShiftZ 0 gives a line from (0,0,0) to (0,0,3000).
        /// </summary>
        protected List<IViewPart> GetVerticalTraceViewParts(ICanalObject canal, SegmentParameters segmentParameters)
        {
            Guard.ThrowIf.Argument.IsNull(segmentParameters, nameof(segmentParameters));
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            if (segmentParameters.UpHeight.EqualsWithEpsilon(segmentParameters.DownHeight))
            {
                return new List<IViewPart>();
            }

            var viewParts = GetVerticalCanalTraceViewParts(canal, segmentParameters);

            if (viewParts.Count > 0)
            {
                return viewParts;
            }
            else
            {
                return new List<IViewPart> { GetVerticalTraceLinePart(canal, segmentParameters) }; ;
            }
        }


        /// <summary>
        /// Возвращает графику для вертикальной трассы если она была вызвана из короб-трубы или к ней подключен короб-труб
        /// </summary>
        /// <param name="canal"></param>
        /// <param name="segmentParameters"></param>
        /// <returns></returns>
        private List<IViewPart> GetVerticalCanalTraceViewParts(ICanalObject canal, SegmentParameters segmentParameters)
        {
            // Passes rotate as true, so section parts are turned toward the connected trace, and
            // keeps only the items that are view parts.
            var geomParameters = GetCanalGeomParams(segmentParameters);

            var geomParts = canal.GetGeomParts(geomParameters);
            PrepareTraceViewPart(canal, geomParameters, true, geomParts);

            return geomParts.OfType<IViewPart>().ToList();
        }

        /// <summary>
        /// Возвращает графику для вертикальной трассы если она была вызвана из короб-трубы или к ней подключен короб-труб
        /// </summary>
        /// <param name="canal"></param>
        /// <param name="segmentParameters"></param>
        /// <returns></returns>
        private List<IBuildingModelObject> GetVerticalCanalTraceBuildingModelObjects(ICanalObject canal, SegmentParameters segmentParameters)
        {
            // Here rotate is false, so section parts keep their orientation. Each model object's
            // view parts are prepared separately.
            var geomParameters = GetCanalGeomParams(segmentParameters);

            var geomParts = canal.GetModelObjects(geomParameters);

            foreach (var part in geomParts)
            {
                PrepareTraceViewPart(canal, geomParameters, false, part.ViewParts);
            }

            return geomParts.ToList();
        }

        private void PrepareTraceViewPart(ICanalObject canalObject, CanalGeomParams geomParameters,
            bool rotate, IReadOnlyList<IViewPart> geomParts)
        {
            // An empty part list leaves the method before any trace lookup.
            if (geomParts.Count == 0)
            {
                return;
            }

            var cpIds = GetConnPointList(ConnectionType.TraceUp);
            Guard.ThrowIf.Variable.IsNull(cpIds, nameof(cpIds));

            // The angle is 0 without a trace or when rotation is off. Otherwise it is the trace
            // angle relative to the UGO rotation, for example π/2 − π/2 = 0.
            var angle = geomParameters.Trace == null || !rotate ? 0 : GetAngleToTrace(geomParameters.Trace) - RotAngle;

            foreach (var viewPart in geomParts.OfType<SectionTraceViewPart>())
            {
                // Section parts that carry no curve of their own receive the two-point vertical
                // curve from the geometry parameters.
                if (viewPart.CurvePoints.Count == 0)
                {
                    viewPart.CurvePoints.AddRange(geomParameters.CurvePoints);
                }

                var sectionItem = viewPart.SectionItem;
                Guard.ThrowIf.Variable.IsNull(sectionItem, nameof(sectionItem));
                // The section shift is applied to the part, with ShiftY used as the X move and
                // ShiftX as the Y move. It is then cleared so that a later pass does not apply it
                // again.
                viewPart.Move(sectionItem.ShiftY, sectionItem.ShiftX, 0);
                sectionItem.ShiftX = 0;
                sectionItem.ShiftY = 0;
                viewPart.Rotate(angle, 0, 0);
                viewPart.IsBuildVertSegments = false;
            }

            if (canalObject is IAcadObject paoCanalObject)
            {
                // Every part is tagged with the canal's handle when the canal is an IAcadObject.
                geomParts.ForEach(v => { v.ObjectHandle = paoCanalObject.AcId.handle; });
            }

            // Shifts all parts from the element center to the main connection point. The move is
            // skipped when the offset has zero length.
            var offset = Get3DShift();
            foreach (var viewPart in geomParts)
            {
                if (!offset.IsZeroLength)
                {
                    viewPart.Move(offset.X, offset.Y, offset.Z);
                }
            }
        }

        /// <summary>
        /// A vertical line along local Z from −ShiftZ to UpHeight−DownHeight−ShiftZ, so its length
        /// always equals the segment height. It gets the same handle tagging and 3D shift as the
        /// canal parts.
        /// </summary>
        private IViewPart GetVerticalTraceLinePart(ICanalObject canal, SegmentParameters segmentParameters)
        {
            var linePart = new LineViewPart(
                new Point3d(0, 0, -segmentParameters.ShiftZ),
                new Point3d(0, 0, segmentParameters.UpHeight - segmentParameters.DownHeight -
                         segmentParameters.ShiftZ), true, 0, 0, 0);

            if (canal is IAcadObject acadCanal)
            {
                linePart.ObjectHandle = acadCanal.AcId.handle;
            }

            var offset = Get3DShift();
            if (!offset.IsZeroLength)
            {
                linePart.Move(offset.X, offset.Y, offset.Z);
            }

            return linePart;
        }

        /// <summary>
        /// Example: Up 3000, Down 500 and ShiftZ 100 give curve points (0,0,-100) and (0,0,2400).
        /// The position is AreaPosition raised by the segment's CenterHeight.
        /// </summary>
        private CanalGeomParams GetCanalGeomParams(SegmentParameters segmentParameters)
        {
            var shiftBottomPoint = new Point3d(0.0, 0.0, -segmentParameters.ShiftZ);

            var shiftTopPoint = new Point3d(0, 0,
                segmentParameters.UpHeight - segmentParameters.DownHeight -
                segmentParameters.ShiftZ);

            var curvePoints = new List<Point3d>
            {
                shiftBottomPoint,
                shiftTopPoint,
            };

            var position = AreaPosition + new Point3d(0, 0, segmentParameters.CenterHeight);

            AcadTrace? trace = GetSameOrFirstConnectedTrace();

            // With no connected trace, the UGO rotation angle is used instead.
            var angle = trace == null
                ? RotAngle
                : GetAngleToTrace(trace);

            var geomParameters = new CanalGeomParams(position,
                angle,
                Layer,
                trace,
                false,
                true,
                curvePoints,
                segmentParameters.DownHeight,
                segmentParameters.UpHeight,
                CadToolwareLocalizationDictionary.ВертикальныйУчасток.GetLocalizedString(),
                segmentParameters.IsDownEndContinuedBySameCanal,
                segmentParameters.IsUpEndContinuedBySameCanal
            );
            return geomParameters;
        }

        /// <summary>
        /// Every connected id is opened as AcadTrace, and ids that are not traces become null
        /// entries. The lazy sequence is handed to the selector, and the first connected trace
        /// serves as the fallback.
        /// </summary>
        private AcadTrace? GetSameOrFirstConnectedTrace()
        {
            var connectedTraces = GetTraceIds().Select(id => Net.OpenObject(id) as AcadTrace);

            var sameTrace = SameTraceSelectionner.GetSameTrace(connectedTraces, this);

            if (sameTrace != null)
            {
                return sameTrace as AcadTrace;
            }

            return GetFirstConnectedTrace();
        }

        protected virtual AcadTrace? GetFirstConnectedTrace()
        {
            return this.GetFirstConnectedTrace<AcadTrace>();
        }

        /// <summary>
        /// Only the first id is tried. If that object is not a T, the result is null even when
        /// later ids are traces.
        /// </summary>
        protected T? GetFirstConnectedTrace<T>() where T : AcadTrace
        {
            var ids = GetTraceIds();
            if (ids.Count == 0)
            {
                return null;
            }

            return Net.OpenObject(ids[0]) as T;
        }

        /// <summary>
        /// Finds the trace connection point at AreaPosition and returns 0 when there is none.
        /// Otherwise it measures the angle between the direction and a unit X axis whose sign
        /// follows direction.Y, giving a value from 0 to π. For example, (0,-1,0) gives π/2,
        /// (1,0,0) gives 0, and (-1,1,0) gives 3π/4.
        /// </summary>
        private double GetAngleToTrace(AcadTrace trace)
        {
            int index = trace.GetCpIndexByPosition(AreaPosition);
            if (index < 0)
            {
                return 0;
            }

            var direction = trace.GetDirection(index);
            var corPoint = new Point3d(Math.Sign(direction.Y) == 0 ? 1 : Math.Sign(direction.Y), 0, 0);
            var angle = Math.Acos(corPoint * direction / direction.Length());

            return angle;
        }

        /// <summary>
        /// Angle from the X axis to the UGO rotation vector, measured by MathUtils with Z as the
        /// reference normal.
        /// </summary>
        private double RotAngle
        {
            get
            {
                var rot = GetUgoRotation();
                var angle = MathUtils.AngleBetweenVectors(new Point3d(1, 0, 0), rot, new Point3d(0, 0, 1));
                return angle;
            }
        }

        /// <summary>
        /// Main connection point position minus the element center. It is the zero vector when the
        /// main connection point info is unavailable, and the data access node is disposed after
        /// reading the center.
        /// </summary>
        private Point3d Get3DShift()
        {
            if (!GetMainCpInfo(out var mainCpPos, out _))
            {
                return new Point3d();
            }

            Point3d center;
            using (var node = GetDataAccess())
            {
                center = node.WoElement.Center;
            }

            mainCpPos -= center;
            return mainCpPos;
        }

        #endregion

        /// <summary>
        /// Генерация моделей объектов для дальнейшей обработки 
        /// вне зависимости от типов представления выходных чертежей
        /// </summary>
        public virtual List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            // Builds the same parameters as GetSubObjectGraphics, but produces building-model
            // objects instead of view parts.
            if (TraceCanal == null)
            {
                return new List<IBuildingModelObject>();
            }

            return GetBuildingModelObjects(TraceCanal,
                new SegmentParameters(UpHeight, DownHeight, GetCenter3DHeight(), TraceVerticalShift));
        }

        protected List<IBuildingModelObject> GetBuildingModelObjects(ICanalObject canal, SegmentParameters segmentParameters)
        {
            Guard.ThrowIf.Argument.IsNull(segmentParameters, nameof(segmentParameters));
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            var result = new List<IBuildingModelObject>();
            // Equal heights within the epsilon give an empty list, matching the graphics path.
            if (segmentParameters.UpHeight.EqualsWithEpsilon(segmentParameters.DownHeight))
            {
                return result;
            }

            return CreateVerticalTraceModelObject(canal, segmentParameters);
        }

        /// <summary>
        /// Returns the canal's model objects when there are any. Otherwise it builds one
        /// ElementModel around the fallback line, with connection point 0 at the bottom and 1 at
        /// the top. The model is rotated about Z toward the first connected trace (not the
        /// same-trace choice) and is owned by the canal.
        /// </summary>
        private List<IBuildingModelObject> CreateVerticalTraceModelObject(ICanalObject canal, SegmentParameters segmentParameters)
        {
            var parts = GetVerticalCanalTraceBuildingModelObjects(canal, segmentParameters);
            if (!parts.IsEmpty())
            {
                return parts;
            }

            var linePart = GetVerticalTraceLinePart(canal, segmentParameters);

            var model = new ElementModel(this, new ElementModelDwgViewCreator(default(WoUgoData))) 
            {
                Center = AreaPosition + new Point3d(0, 0, segmentParameters.CenterHeight),
                Layer = Layer
            };

            model.AddConnectionPoint(0, new Point3d(0, 0, -segmentParameters.ShiftZ));
            model.AddConnectionPoint(1, new Point3d(0, 0, segmentParameters.UpHeight - segmentParameters.DownHeight - segmentParameters.ShiftZ));

            AcadTrace? trace = GetFirstConnectedTrace();
            var angle = trace == null
                ? RotAngle
                : GetAngleToTrace(trace);

            model.Rotate(angle, Point3d.AxeZ);
            model.ViewParts.Add(linePart);

            if (canal is IAcadObject canalAcadObject)
            {
                model.Owner = canalAcadObject.AcId;
            }

            parts.Add(model);

            return parts;
        }


        /// <summary>
        /// The default conversion multiplies by MmInM. It is used only by the obsolete LowEndHeight
        /// and UpEndHeight setters.
        /// </summary>
        protected virtual double ConverHeightTo(double value)
        {
            return value * MmInM;
        }

        /// <summary>
        /// Inverse of ConverHeightTo. It divides by MmInM and feeds the obsolete height getters.
        /// </summary>
        protected virtual double ConverHeightFrom(double value)
        {
            return value / MmInM;
        }

        /// <summary>
        /// На связи между ЕТП при создании через новый билдер вертикальных структур (VerticalStructureBuilder)
        /// задачает значение, которое определяет наличие связанности концевого соединения вертикального участка трассы.
        /// Если true - соединение транзитное, в выноске напивается концевое значение, иначе - высотная отметка на трассе.
        /// </summary>
        public virtual VerticalStructJointBehaviour VerticalStructJointRequired => VerticalStructJointBehaviour.MustBe;

        /// <summary>
        /// Hook with no default behaviour, for subclasses that react to a vertical-structure
        /// update.
        /// </summary>
        public virtual void OnVerticalStructUpdate(string threadId)
        {
        }

        public abstract Type VerticalStructJointType { get; }

        public abstract Type VerticalStructSegmentType { get; }

        public abstract Type VerticalStructLinkupType { get; }

        public abstract Type VerticalStructCuttingSegmentType { get; }

        public abstract Type VerticalStructConsumerType { get; }

        /// <summary>
        /// Used by GetHorizontalTracePipes to pick the horizontal pipes attached to each joint.
        /// </summary>
        public abstract IVerticalStructHorizontalTraceResolver HorizontalTraceResolver { get; }

        /// <summary>
        /// The whole structure update is delegated to the shared vertical builder, with this object
        /// passed in.
        /// </summary>
        public void UpdateStructure()
        {
            VosVerticalBuilderFactory.VosBuilder.DoUpdateStructure(this);
        }
    }
}
