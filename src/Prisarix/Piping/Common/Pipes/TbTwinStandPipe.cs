/*
 * Groups several CAD child objects into one twin riser: stand pipe children that do the piping
 * work and connection point children that mark where lines attach. Most properties either read the
 * first stand pipe or write the same value to both, and many index StandPipes[0] and [1] directly,
 * so they need at least two stand pipe children. The Label setter, OnRecalcView and MoveStandPipe
 * keep the children's names, positions and views consistent with the complex. RenameStandPipes
 * works out each child's name from the label and the child's system id, using the feed and return
 * systems from the water system service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.Caches;
using Prisarix.Heating;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    ///     Двухтрубный стояк
    /// </summary>
    [NoteTable(Text = PipingCommonLocalizationDictionary.ДвухтрубныйСтояк)]
    [UgoType(6506, Text = PipingCommonLocalizationDictionary.ДвухтрубныйСтояк, Version = Version, IsVisibleInUgoEditor = false,
         IsShowInPropPage = true)]
    [VerticalStructureNamesCache]
    public class TbTwinStandPipe : AcadComplex, ICuttableStandPipe, ITwinStandPipe
    {
        /// <summary>
        /// Passed as the Version argument of the UgoType attribute on the class.
        /// </summary>
        public const int Version = 5;

        /// <summary>
        /// Holds the last distance read or requested; the getter overwrites it from the pipes'
        /// current positions on every read.
        /// </summary>
        private double _distanceBetweenPipe;
        /// <summary>
        /// Used by CreateCopy to build the new complex and its fresh connection points.
        /// </summary>
        private readonly IHtTwinStandPipeService _htTwinStandPipeService;
        /// <summary>
        /// Receives every label assigned through the Label setter.
        /// </summary>
        private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;
        /// <summary>
        /// Supplies the feed and return systems that RenameStandPipes matches children against.
        /// </summary>
        private readonly IWaterSystemService _waterSystemService;

        /// <summary>
        ///     Двухтрубный стояк
        /// </summary>
        public TbTwinStandPipe(IAcadNet net, IHtTwinStandPipeService htTwinStandPipeService, IVerticalStructureNamesCache verticalStructureNamesCache, IWaterSystemService waterSystemService)
            : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, "net");
            Guard.ThrowIf.Argument.IsNull(htTwinStandPipeService, "htTwinStandPipeService");
            Guard.ThrowIf.Argument.IsNull(verticalStructureNamesCache, "verticalStructureNamesCache");
            Guard.ThrowIf.Argument.IsNull(waterSystemService, "waterSystemService");
            _htTwinStandPipeService = htTwinStandPipeService;
            _verticalStructureNamesCache = verticalStructureNamesCache;
            _waterSystemService = waterSystemService;
        }

        /// <summary>
        /// Takes the three services from the platform container, so objects built from only a net
        /// get the same dependencies.
        /// </summary>
        public TbTwinStandPipe(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IHtTwinStandPipeService>(), CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>(),
                   CwPlatform.ResolveNotNull<IWaterSystemService>())
        {
        }

        [PropertyOrder(100)]
        [Property(Text = PipingCommonLocalizationDictionary.ОбозначениеСтояка, Category = PlatformLocalizationDictionary.Имя,
                  Description = PipingCommonLocalizationDictionary.ОбозначениеСтоякаНаПланахИСхемах)]
        [TypeConverter(typeof (VerticalStructureNamesConverter))]
        public string Label
        {
            get { return TitleName; }
            set
            {
                // TitleName is set before the rename because RenameStandPipes reads Label, which
                // returns TitleName; in the other order children would get the old label.
                TitleName = value;
                _verticalStructureNamesCache.Add(value);
                RenameStandPipes();
            }
        }

        /// <summary>
        ///     Высота обеих труб до верха стояка
        /// </summary>
        [PropertyOrder(201)]
        [Property(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Тепловые)]
        [DynamicPropertyReadOnly(typeof (PropertyReadOnly.PropertyReadOnly.
                                             StandPipesIsStandTypeNotSingleAndNotDownAndHeightsIsReadOnly))]
        public double PipeHeightUp
        {
            // Only the first pipe is read; the setter writes both pipes, which keeps them equal
            // when changes go through this property.
            get { return ((IMovableStandPipe) StandPipes[0]).PipeHeightUp; }
            set
            {
                ((IMovableStandPipe) StandPipes[0]).PipeHeightUp = value;
                ((IMovableStandPipe) StandPipes[1]).PipeHeightUp = value;
            }
        }

        public int SystemId
        {
            // Always reports -1 and the setter discards any value; each child keeps its own
            // SystemId.
            get { return -1; }
            set { }
        }

        public string SystemPrp
        {
            // Taken from the first pipe only; assignments are ignored.
            get { return ((ITubeSystem) StandPipes[0]).SystemPrp; }
            set { }
        }

        public bool AllowAutoSetSystem
        {
            get { return false; }
        }

        /// <summary>
        ///     Высота низа обеих труб от верхней точки вниз
        /// </summary>
        [PropertyOrder(202)]
        [Property(Text = PlatformLocalizationDictionary.ВысотаОтРодителя, Category = PlatformLocalizationDictionary.Тепловые)]
        [DynamicPropertyReadOnly(typeof (PropertyReadOnly.PropertyReadOnly.
                                             StandPipesIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly))]
        public double PipeHeightDown
        {
            get { return ((IMovableStandPipe) StandPipes[0]).PipeHeightDown; }
            set
            {
                ((IMovableStandPipe) StandPipes[0]).PipeHeightDown = value;
                ((IMovableStandPipe) StandPipes[1]).PipeHeightDown = value;
            }
        }

        /// <summary>
        ///     Расстояние между трубами
        /// </summary>
        [PropertyOrder(206)]
        [Property(Text = PipingCommonLocalizationDictionary.РасстояниеМеждуТрубами_Мм,
                  Category = PlatformLocalizationDictionary.Тепловые)]
        public double DistanceBetweenPipe
        {
            get
            {
                // The distance is the length of the difference of the two pipes' area positions,
                // rounded to a whole number; for example, pipes at (0,0,0) and (150.4,0,0) give
                // 150.
                _distanceBetweenPipe = Math.Round((((IAreaObject) StandPipes[1]).AreaPosition -
                                                   ((IAreaObject) StandPipes[0]).AreaPosition).Length());
                return _distanceBetweenPipe;
            }
            set
            {
                // Negative values are ignored without any change; zero is accepted and puts both
                // pipes on their common midpoint.
                if (value < 0)
                    return;
                _distanceBetweenPipe = value;
                // With any other number of children the value is only stored in the field, and the
                // next read replaces it.
                if (StandPipes.Count == 2)
                {
                    // The pipes are not moved or saved when the current spacing is already within
                    // 1e-6 of the requested one.
                    if (Math.Abs(
                                 (
                                  ((IAreaObject) StandPipes[0]).AreaPosition -
                                  ((IAreaObject) StandPipes[1]).AreaPosition).
                                     Length() -
                                 value) > 1e-6)
                    {
                        Point3d offsetVector;
                        // The pipes keep their current direction from pipe 0 to pipe 1; coincident
                        // pipes have no direction, so they are spread along the X axis instead.
                        if (((IAreaObject) StandPipes[0]).AreaPosition !=
                            ((IAreaObject) StandPipes[1]).AreaPosition)
                        {
                            offsetVector = ((IAreaObject) StandPipes[1]).AreaPosition -
                                           ((IAreaObject) StandPipes[0]).AreaPosition;
                            // Example: pipe 0 at (0,0,0), pipe 1 at (100,0,0), value 200 gives the
                            // unit direction (1,0,0) and offset (100,0,0); around the midpoint
                            // (50,0,0) the pipes move to (-50,0,0) and (150,0,0), so the midpoint
                            // stays the same.
                            offsetVector = offsetVector.Normalize()*(_distanceBetweenPipe/2.0);
                        }
                        else
                        {
                            offsetVector = new Point3d(_distanceBetweenPipe/2.0, 0, 0);
                        }
                        // The midpoint is read once, before either move, so both new positions are
                        // measured from the same centre.
                        var avgPoint = AreaPosition;
                        var newPosition1 = avgPoint - offsetVector;
                        var newPosition2 = avgPoint + offsetVector;
                        ((IAcadNode) StandPipes[0]).MoveToPosition(newPosition1);
                        ((IAcadNode) StandPipes[1]).MoveToPosition(newPosition2);
                        ((IAcadObject) StandPipes[0]).SaveMe();
                        ((IAcadObject) StandPipes[1]).SaveMe();
                    }
                }
            }
        }

        protected override void OnRecalcView()
        {
            // Trace connectors are removed first, then names are refreshed, then each stand pipe
            // redraws itself with the new data.
            RemoveAdditionalConnectors();
            RenameStandPipes();
            foreach (var sp in StandPipes)
            {
                sp.UpdateView(true);
            }
        }

        private void RemoveAdditionalConnectors()
        {
            // Each TbTrace child is taken out of the complex by object id and then deleted; the
            // loop stops at the first trace whose global id has no object id, which leaves any
            // later traces in place.
            var connectors = GetChildren<TbTrace>();
            foreach (var tbTrace in connectors)
            {
                var connectorId = Net.ObjectDataAccess.GetObjectIdByGlobalId(tbTrace.AcId);
                if (connectorId.IsNull)
                    break;
                RemoveObjectFromComplex(connectorId);
                tbTrace.Delete();
            }
        }

        public List<ITbStandPipe> StandPipes
        {
            // The list is fetched again on every access, so each StandPipes[i] in a property is a
            // separate GetChildren call.
            get { return GetChildren<ITbStandPipe>(); }
        }

        public List<TbTwinStandPipeConnPoint> ConnectionPoints
        {
            get { return GetChildren<TbTwinStandPipeConnPoint>(); }
        }

        protected override string GetTooltipString()
        {
            // The tooltip is the type text with the quoted title, followed by the two children's
            // tooltips on separate lines when there are at least two children.
            var result = UgoTypeAttribute.GetText(this) + " \"" + TitleName + "\"\n";
            if (StandPipes.Count >= 2)
                result += StandPipes[0].GetObjectTooltip() + "\n" + StandPipes[1].GetObjectTooltip();
            return result;
        }

        public override Point3d AreaPosition
        {
            // The complex's position is the midpoint of its first two stand pipes, so it needs at
            // least two children.
            get { return (StandPipes[1].AreaPosition + StandPipes[0].AreaPosition)*0.5; }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.УсловныйДиаметр)]
        [UsedImplicitly]
        public string NoteDiameter
        {
            get
            {
                if (StandPipes.Count < 2)
                    return string.Empty;
                // Equal diameters are shown once; different ones are joined, so "20" and "25"
                // become "20; 25".
                if (StandPipes[0].Diameter == StandPipes[1].Diameter)
                    return StandPipes[0].Diameter;
                return StandPipes[0].Diameter + "; " + StandPipes[1].Diameter;
            }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.ВнешнийДиаметр_ТолщинаСтенки)]
        [UsedImplicitly]
        public string NotePipeSize
        {
            get
            {
                if (StandPipes.Count < 2)
                    return string.Empty;
                // Follows the same pattern as NoteDiameter: empty with fewer than two pipes, one
                // value when both match, otherwise both values separated by "; ".
                if (StandPipes[0].NotePipeSize == StandPipes[1].NotePipeSize)
                    return StandPipes[0].NotePipeSize;
                return StandPipes[0].NotePipeSize + "; " + StandPipes[1].NotePipeSize;
            }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.ТрубаОсновная)]
        [UsedImplicitly]
        public DbPipe NoteMainTube
        {
            get
            {
                // An empty DbPipe is returned instead of null when there are not exactly two pipes
                // or the pipe has no Db record; the cast throws if the first child is not a
                // TbStandPipe.
                if (StandPipes.Count != 2)
                    return new DbPipe();
                var stPipe = (TbStandPipe) StandPipes[0];
                if (stPipe.Db == null)
                    return new DbPipe();
                return stPipe.Db;
            }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.ТрубаВторая)]
        [UsedImplicitly]
        public DbPipe NoteSecondTube
        {
            get
            {
                // Mirrors NoteMainTube for the second child.
                if (StandPipes.Count != 2)
                    return new DbPipe();
                var stPipe = (TbStandPipe) StandPipes[1];
                if (stPipe.Db == null)
                    return new DbPipe();
                return stPipe.Db;
            }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопроводаОбеихТруб)]
        [UsedImplicitly]
        public string SystemPrpNote
        {
            // Has no count check, so it needs two children; the two notes are joined with a comma.
            get { return StandPipes[0].SystemPrpNote + ", " + StandPipes[1].SystemPrpNote; }
        }

        #region IMovableStandPipe members

        public IMovableStandPipe CreateCopy(bool copyOwnerData)
        {
            // Each stand pipe copies itself, and the copy's global id is converted to an object
            // id; every existing connection point is replaced by a new one at the origin, and
            // Union also removes duplicate ids.
            var childrenIds = StandPipes.Select(standPipe =>
                                                        Net.ObjectDataAccess.GetObjectIdByGlobalId(
                                                            ((IMovableStandPipe) standPipe).CreateCopy(copyOwnerData).
                                                                AcId)).
                              Union(ConnectionPoints.Select(cp => _htTwinStandPipeService.CreateConnectionPoint(Net, new Point3d()))).
                              ToList();

            // The new complex is built at the origin from the copied children.
            var newStandPipe = _htTwinStandPipeService.CreateTwinStandPipeComplex(childrenIds, new Point3d());

            IAcadObject newStandPipeAcadObj = newStandPipe;
            if (newStandPipeAcadObj != null)
            {
                // The complex's own data is copied without its children, and the label is assigned
                // afterwards; the object is saved only when the new complex is not null.
                CopyAcadObjectWithoutChildren.Do(this, newStandPipeAcadObj, true);
                newStandPipe.Label = Label;
                ((ISaveObject) newStandPipeAcadObj).Save();
            }
            return newStandPipe;
        }

        public void SetFloorContour(TbFloorContour floorContour)
        {
            // The same floor contour is added to every child's contour collection.
            StandPipes.ForEach(sp => { ((IAreaObject) sp).AreaContours.Add(floorContour); });
        }

        public void MoveStandPipe(IMovableStandPipe origStandPipe, Point3d origMarkerPoint, Point3d markerPoint, bool isNew)
        {
            // Only another twin riser can be the source; any other kind of pipe is ignored.
            var origTbStandPipe = origStandPipe as TbTwinStandPipe;
            if (origTbStandPipe == null) return;
            // Pipes are paired by system: when this complex's first child has the same SystemId as
            // the source's first child they pair in order, otherwise they pair crosswise. For
            // example, this complex [return, feed] against a source [feed, return] gives faceIndex
            // 1, so this[1] follows source[0].
            var faceIndex = StandPipes[0].SystemId == origTbStandPipe.StandPipes[0].SystemId ? 0 : 1;
            StandPipes[faceIndex].MoveStandPipe(origTbStandPipe.StandPipes[0], origMarkerPoint, markerPoint, isNew);
            StandPipes[1 - faceIndex].MoveStandPipe(origTbStandPipe.StandPipes[1], origMarkerPoint, markerPoint, isNew);

            if (isNew)
            {
                // Only new copies move their connection points, by the same offset as the marker:
                // new centre = markerPoint + (source point − origMarkerPoint). This complex must
                // have at least as many connection points as the source.
                for (int i = 0; i < origTbStandPipe.ConnectionPoints.Count; i++)
                {
                    using (IObjectData oDat = Net.ObjectDataAccess.GetObjectDataAccess(ConnectionPoints[i].AcId))
                    {
                        oDat.WoElement.Center = markerPoint + origTbStandPipe.ConnectionPoints[i].AreaPosition - origMarkerPoint;
                    }
                }
            }
        }

        #endregion

        public void RenameStandPipes()
        {
            // Only the first system flagged as feed and the first return system without that flag
            // are used; if either is missing, no child is renamed.
            var feadSystem =
                _waterSystemService.GetFeadSystems().FirstOrDefault(system => system.FeadSystem);
            var returnSystem =
                _waterSystemService.GetReturnSystems().FirstOrDefault(system => !system.FeadSystem);
            if (feadSystem == null || returnSystem == null)
                return;
            var isSomeiSystemTraceRenamed = false;
            foreach (var standPipe in StandPipes)
            {
                string system;
                if (standPipe.SystemId == feadSystem.Id)
                {
                    system = PipingCommonLocalizationDictionary.П.GetLocalizedString();
                }
                else if (standPipe.SystemId == returnSystem.Id)
                {
                    system = PipingCommonLocalizationDictionary.О.GetLocalizedString();
                }
                else
                {
                    system = String.Empty;
                }
                // A child in the feed or return system gets the label, a hyphen and that system's
                // localized letter; a child in neither system gets the bare label.
                var name = string.Format(
                                         system == String.Empty ? "{0}" : "{0}-{1}",
                                         Label,
                                         system);
                if (standPipe.TitleName != name)
                {
                    standPipe.TitleName = name;
                    isSomeiSystemTraceRenamed = true;
                }
            }
            // The complex is saved only when some child's name actually changed, so repeated calls
            // with unchanged names write nothing.
            if (isSomeiSystemTraceRenamed)
                Save();
        }

        public override Enum Image
        {
            get { return Images.TwinStandPipe; }
        }

        #region Cutting

        public void CutUpStandPipe()
        {
            // Cutting is passed to every child that implements ICuttableStandPipe; the complex
            // itself does no cutting.
            var cuttableChilderens = GetChildren<ICuttableStandPipe>();
            foreach (var children in cuttableChilderens)
            {
                children.CutUpStandPipe();
            }
        }

        public void CutDownStandPipe()
        {
            // Works like CutUpStandPipe but calls each cuttable child's downward cut.
            var cuttableChilderens = GetChildren<ICuttableStandPipe>();
            foreach (var children in cuttableChilderens)
            {
                children.CutDownStandPipe();
            }
        }

        #endregion

        public string Name
        {
            get { return TitleName; }
        }

        /// <summary>
        /// Returns the connection point at the smallest straight-line distance, or null when there
        /// are none; on equal distances the first point found is kept, because the comparison is
        /// strict.
        /// </summary>
        public AcadNode GetNearestConnectionPoint(Point3d areaPosition)
        {
            AcadNode result = null;
            double distance = Double.MaxValue;
            foreach (var connectionPoint in ConnectionPoints)
            {
                var tmpDist = (areaPosition - connectionPoint.AreaPosition).Length();
                if (tmpDist < distance)
                {
                    result = connectionPoint;
                    distance = tmpDist;
                }
            }
            return result;
        }
    }
}
