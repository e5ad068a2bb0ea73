/*
 * Lays cable canal traces around room contours using settings the user confirms in a dialog.
 * LayCableCanal gathers the contours and shows the AutoCanalAndWpSettings form. For each contour
 * it then shifts the outline inward by an offset, draws one closed trace, fills it with canal data
 * and installs fittings. LayCableCanalAlongAllWalls adds an interactive pass: each user pick
 * removes a span from the nearest piece, and at the end fittings left without connections are
 * deleted. The settings object has no fields of its own. It reads and writes the shared
 * CanalOptions, RouteTraceOptions and DrawTraceOptions instances, which the laying code also
 * reads.
 */
using Prisarix.ObjectLib.SCS;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Controls.UI.PropertyPage;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Prisarix.Acad.ErrCode;
using static Prisarix.Utils.MathUtils;
using AcadTrace = Prisarix.Acad.AcadTrace;

namespace Prisarix.ObjectLib.Core.Canals.CableCanalService
{
    /// <summary>
    /// All collaborators are injected. Calls share state only through the option instances and the
    /// drawing itself.
    /// </summary>
    [Component]
    public sealed class AutoCanalAndWpService
        : ICableCanalLayService
    {
        private readonly IWallsRouterJiggerTools _wallRouterTools;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IScsCableCanalRouterService _scsCableCanalRouterService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// Every dependency is checked before assignment. A null argument throws and the service is
        /// not built.
        /// </summary>
        public AutoCanalAndWpService(
            IWallsRouterJiggerTools wallRouterTools,
            IWoObjectFactory woObjectFactory,
            IScsCableCanalRouterService scsCableCanalRouterService,
            IScaledSelectionService acadServicesScaledSelection,
            IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(wallRouterTools);
            Guard.ThrowIf.Argument.IsNull(woObjectFactory);
            Guard.ThrowIf.Argument.IsNull(scsCableCanalRouterService);
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection);
            Guard.ThrowIf.Argument.IsNull(netFactory);

            _wallRouterTools = wallRouterTools;
            _woObjectFactory = woObjectFactory;
            _scsCableCanalRouterService = scsCableCanalRouterService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Returns true when the dialog was not confirmed, so true means stop. The settings object
        /// writes straight into the shared options, so edits made in the form remain there even
        /// after a cancel.
        /// </summary>
        private static bool SelectSettings(out AutoCanalAndWpSettings cableCanalLaySettings)
        {
            CanalOptions.Instance.RefreshUsedCanals();
            cableCanalLaySettings = new AutoCanalAndWpSettings();
            var settingsForm = new ShowSimpleSettingsForm(cableCanalLaySettings);
            return !settingsForm.ShowDialog().GetValueOrDefault();
        }

        public void LayCableCanal(IEnumerable<IAcadContour> contours)
        {
            // The contours are materialized once, so the emptiness check and the loop below walk
            // the same sequence.
            IList<IAcadContour> contoursList = GetContours(contours);
            // With no contours the settings dialog is never shown.
            if (!contoursList.Any())
            {
                return;
            }

            // A cancelled or closed dialog ends the call before anything is drawn.
            if (SelectSettings(out var cableCanalLaySettings))
            {
                return;
            }

            Guard.ThrowIf.Variable.IsNull(cableCanalLaySettings);

            // Each contour is laid as an ScsTrace with the same settings. The ids returned for
            // each contour are not used here.
            foreach (IAcadContour contour in contoursList)
            {
                LayCableCanalForPointsWithOffset<ScsTrace>(contour, cableCanalLaySettings);
            }
        }

        /// <summary>
        /// Reuses the argument when it is already a list and copies it otherwise. A null argument
        /// makes ToList throw.
        /// </summary>
        private static IList<IAcadContour> GetContours(IEnumerable<IAcadContour> contours)
        {
            return contours as IList<IAcadContour> ?? contours.ToList();
        }

        /// <summary>
        /// Lays a closed trace around the contour, then lets the user cut spans out of it, one pick
        /// per round. The rounds continue until point selection returns anything other than sOK. If
        /// laying produced no ids, the method returns without prompting.
        /// </summary>
        private void LayCableCanalAlongAllWalls<TTrace>(IAcadContour contour,
            ITraceDataSetter cableCanalLaySettings)
            where TTrace : AcadTrace
        {
            var segments = LayCableCanalForPointsWithOffset<TTrace>(contour, cableCanalLaySettings);
            if (segments == null || !segments.Any())
            {
                return;
            }

            // The first id is the default piece. If a pick finds no nearest piece, the piece
            // chosen in the previous round is split again.
            IAcadNet net = _netFactory.NewNet();
            var connector = net.OpenObject(segments.FirstOrDefault()) as AcadTrace;
            Guard.ThrowIf.Variable.IsNull(connector);
            // Найдем фитинги
            var fittings = CollectFittings(segments, net);

            // Точка для выбора участка для исключения
            Point3d pickPoint = default;

            // Выбор пользователем точки для исключения участка
            while (_acadServicesScaledSelection.SelectUserPoint(out pickPoint, false,
                       "\n" + ObjectLibCoreLocalizationDictionary.УкажитеУчастокКоробаДляИсключения
                           .GetLocalizedString()) == sOK)
            {
                // Each piece projects the pick onto itself along the Z axis, and the piece whose
                // projected point lies closest to the pick is chosen. Pieces that fail to open or
                // to project are skipped.
                var min = double.MaxValue;
                foreach (var id in segments)
                {
                    var segment = net.OpenObject(id) as AcadTrace;

                    if (!(segment is null))
                    {
                        // Найдем ближайший к точке выбора участок для расчета
                        if (segment.GetConnClosestPoint(
                                out var retPoint2, out var tryPart, pickPoint, Point3d.AxeZ) == sOK)
                        {
                            var distance = (pickPoint - retPoint2).Length();
                            if (distance < min)
                            {
                                min = distance;
                                connector = segment;
                            }
                        }
                    }
                }

                // Splitting adds the new piece ids to segments and removes the split one, so later
                // picks search the updated set.
                SplitConnector(contour.Net, connector, pickPoint, cableCanalLaySettings, segments);
            }

            // Runs once, after the user stops picking. Fittings gathered before any split are
            // deleted if they no longer have connections.
            RemoveNotConnectedFittings(fittings, net);
        }

        /// <summary>
        /// For every piece, takes the ids GetNodeObjects returns in its last output when called
        /// with 1, and keeps those that open as ScsFitting. A fitting reported by two pieces is
        /// added once for each piece.
        /// </summary>
        private List<GlobalId> CollectFittings(IEnumerable<GlobalId> segments, IAcadNet net)
        {
            var fittings = new List<GlobalId>();
            foreach (var segment in segments)
            {
                _scsCableCanalRouterService.GetNodeObjects(segment, out GlobalId _, 1,
                    out GlobalId[] _, out var elems);
                fittings.AddRange(elems
                    .Select(elem => new
                        {
                            elemObj = elem, element = net.OpenObject(elem)
                        })
                    .Where(e => e.element is ScsFitting)
                    .Select(e => e.elemObj));
            }

            return fittings;
        }

        /// <summary>
        /// Calls GetNodeObjects with 0 for each gathered fitting and deletes the fitting when the
        /// first output array is empty. Ids that do not open as ScsFitting are passed over by the
        /// null-conditional call.
        /// </summary>
        private void RemoveNotConnectedFittings(List<GlobalId> fittings, IAcadNet net)
        {
            foreach (var fitting in fittings)
            {
                _scsCableCanalRouterService.GetNodeObjects(fitting, out GlobalId _, 0,
                    out GlobalId[] elems, out GlobalId[] _);

                if (elems.Length == 0)
                {
                    (net.OpenObject(fitting) as ScsFitting)?.Delete();
                }
            }
        }

        /// <summary>
        /// Replaces one piece with two open traces and drops the span between vertices Index-1 and
        /// Index of the snap result. The snap uses a tolerance of 0.25. Example: with vertices A,
        /// B, C, D and Index 2, the loop lays A–B, the tail lays C–D, and B–C is gone. New ids are
        /// added to connectors and the old id is removed.
        /// </summary>
        private void SplitConnector(IAcadNet net, IAcadTrace connector, Point3d pickPoint,
            ITraceDataSetter cableCanalLaySettings, ICollection<GlobalId> connectors)
        {
            var vertices = connector.GetVertices();
            var snapResult = GetInsertPointByPickPoint(pickPoint, vertices, 0.25, true);

            // With no snap result the piece is left untouched.
            if (snapResult == null)
            {
                return;
            }

            // Список точек участка
            var segment = new List<Point3d>();
            // Рисуем участок
            for (var i0 = 0; i0 < vertices.Length; i0++)
            {
                var vertex = vertices[i0];
                segment.Add(vertex);

                // Если прошли необходимое расстояние, то создаем объект
                if (i0 == snapResult.Index - 1)
                {
                    // Рисуем первую настройки
                    if (segment.Count > 0)
                    {
                        // The head needs at least two distinct points. With Index 1 it holds only
                        // the first vertex, so no head trace is made and only the tail remains.
                        var conn = LayCableCanalForPoints(net, segment, cableCanalLaySettings, false, connector.GetType());
                        if (conn != null)
                        {
                            connectors.Add(conn.AcId);
                        }
                    }

                    // Clearing here makes the tail start at vertex Index.
                    segment.Clear();
                }
            }

            // The original is deleted and its id dropped from the shared collection before the
            // tail is laid.
            connector.Delete();
            connectors.Remove(connector.AcId);

            // The tail is laid open, with the original piece's runtime type. A tail with fewer
            // than two distinct points yields null and adds nothing.
            var tr = LayCableCanalForPoints(net, segment, cableCanalLaySettings, false, connector.GetType());
            if (tr != null)
            {
                connectors.Add(tr.AcId);
            }
        }

        /// <summary>
        /// Builds one closed trace of type TTrace along the contour offset by
        /// DrawTraceOptions.Offset, then installs fittings on it. Returns null when no trace could
        /// be made. Otherwise it returns the ids InstallFittings yields, which
        /// LayCableCanalAlongAllWalls treats as the pieces to split.
        /// </summary>
        private List<GlobalId> LayCableCanalForPointsWithOffset<TTrace>(IAcadContour contour,
            ITraceDataSetter cableCanalLaySettings)
            where TTrace : AcadTrace
        {
            var points = _wallRouterTools.GetContourOffsetPoints(contour, DrawTraceOptions.Instance.Offset);
            var connector = LayCableCanalForPoints(contour.Net, points, cableCanalLaySettings, true, typeof(TTrace));
            if (connector == null)
            {
                return null;
            }

            var fittings = _scsCableCanalRouterService.InstallFittings(cableCanalLaySettings, connector);
            // These ids are re-oriented only when IsSetFitting is on. The trace itself was already
            // oriented when it was laid.
            if (DrawTraceOptions.Instance.IsSetFitting)
            {
                fittings.ForEach(connId =>
                    _wallRouterTools.OrientTrace(
                        contour.Net.OpenObject(connId) as AcadTrace));
            }

            return fittings;
        }

        /// <summary>
        /// Creates a trace of traceType through the filtered points and applies the settings. The
        /// two end vertices are set first, then inner points are inserted in order. An open list
        /// P0, P1, P2, P3 gives P0, P1, P2, P3. A closed list P0, P1, P2 gives P0, P1, P2, P0.
        /// Returns null for fewer than two points, or when the factory's result is not an
        /// AcadTrace.
        /// </summary>
        private AcadTrace LayCableCanalForPoints(IAcadNet net, IList<Point3d> points,
            ITraceDataSetter cableCanalLaySettings, bool isClosed, System.Type traceType)
        {
            points = FilterPoints(points);
            if (points.Count < 2)
            {
                return null;
            }

            var connector = _woObjectFactory.CreateConnector(
                net, traceType) as AcadTrace;
            if (connector == null)
            {
                return null;
            }

            connector.SetVertexPosition(0, points[0]);
            connector.SetVertexPosition(1, points[isClosed ? 0 : points.Count - 1]);
            // For an open path the last point is already the end vertex, so the loop stops one
            // index earlier.
            for (var i = 1; i < points.Count - (!isClosed ? 1 : 0); i++)
            {
                connector.AddVertex(i, points[i]);
            }

            _wallRouterTools.OrientTrace(connector);
            _scsCableCanalRouterService.SetDataToTrace(connector, cableCanalLaySettings);
            return connector;
        }

        /// <summary>
        /// Drops each point within Point3d.Tolerance of the last kept point. It also drops the
        /// final point when it equals the first, so a closed outline is not repeated. Needs at
        /// least one point. Example: A, A', B, A, where A' lies within tolerance of A, gives A, B.
        /// </summary>
        private static IList<Point3d> FilterPoints(IList<Point3d> points)
        {
            var filtered = new List<Point3d> {points[0]};
            for (int skip = points.First() == points.Last() ? 1 : 0, i = 1; i < points.Count - skip; i++)
            {
                if ((points[i] - filtered.Last()).Length() > Point3d.Tolerance)
                {
                    filtered.Add(points[i]);
                }
            }

            return filtered;
        }
    }

    /// <summary>
    /// Dialog model whose properties have no backing fields and read and write the shared option
    /// instances. Values set here are exactly what the laying code later reads.
    /// </summary>
    internal sealed class AutoCanalAndWpSettings : ITitled, ITraceDataSetter
    {
        public string Title { get; set; } = ObjectLibCoreLocalizationDictionary.ПроложитьКоробВПомещении
            .GetLocalizedString();

        [PropertyOrder(0)]
        [Property(Text = WireCommonLocalizationDictionary.Вид,
            Category = ObjectLibCoreLocalizationDictionary.ПараметрыПрокладкиКороба,
            HasResetMenuItem = true)]
        [Editor(typeof(DbEditorExistObject<SelectedAutoCanalSelector>), typeof(UITypeEditor))]
        public DbCanalMountSystem SelectedCanal
        {
            get => CanalOptions.Instance.SelectedCanal;
            set => CanalOptions.Instance.SelectedCanal = value;
        }

        [PropertyOrder(1)]
        [Property(Text = ObjectLibCoreLocalizationDictionary.ВысотаПрокладки_Мм,
            TypeConverter = typeof(RouteHeightValuesProvider),
            Category = ObjectLibCoreLocalizationDictionary.ПараметрыПрокладкиКороба)]
        public double Height
        {
            get => RouteTraceOptions.Instance.FirstPointHeight;
            set
            {
                // Every height assignment switches slope drawing off before storing
                // FirstPointHeight. This includes the assignment made in GetParamsFromObject.
                RouteTraceOptions.Instance.DrawSlopeMode = DrawSlopeMode.SlopeOff;
                RouteTraceOptions.Instance.FirstPointHeight = value;
            }
        }

        [PropertyOrder(2)]
        [Property(Text = CaeProjectLocalizationDictionary.ОтступОтСтен,
            Category = ObjectLibCoreLocalizationDictionary.ПараметрыПрокладкиКороба)]
        public double Offset
        {
            get => DrawTraceOptions.Instance.Offset;
            set => DrawTraceOptions.Instance.Offset = value;
        }

        [PropertyOrder(3)]
        [Property(Text = CaeProjectLocalizationDictionary.УстанавливатьФитинги,
            Category = ObjectLibCoreLocalizationDictionary.ПараметрыПрокладкиКороба)]
        public bool IsSetFitting
        {
            get => DrawTraceOptions.Instance.IsSetFitting;
            set => DrawTraceOptions.Instance.IsSetFitting = value;
        }

        /// <summary>
        /// Canal data comes from CanalOptions. Height uses both the first and last point heights
        /// from RouteTraceOptions, though this form edits only the first.
        /// </summary>
        public void SetDataToTrace(ITraceObject traceWo)
        {
            CanalOptions.Instance.SetDataToTrace(traceWo);
            HeightHelper.SetHeight(traceWo, RouteTraceOptions.Instance.FirstPointHeight,
                RouteTraceOptions.Instance.LastPointHeight);
        }

        public void GetParamsFromObject(IAcadObject obj)
        {
            // Objects other than ScsTrace are ignored.
            if (obj is not ScsTrace scsTrace)
            {
                return;
            }

            CanalOptions.Instance.GetParamsFromObject(scsTrace);
            // This goes through the Height setter, so reading a trace also turns slope mode off.
            Height = scsTrace.Height;
        }

        public void SetLastUsedData(LastSelectedMenuItem data)
        {
            // Only LastUsedCanalOptionsItem records are filled. IsSetFitting is copied after the
            // canal options, so the record also carries the fitting switch.
            if (data is not LastUsedCanalOptionsItem commonData)
            {
                return;
            }

            CanalOptions.Instance.SetLastUsedData(commonData);
            commonData.IsSetFitting = IsSetFitting;
        }
    }

    /// <summary>
    /// The selector that the SelectedCanal editor is built with. Select hands the choice to
    /// CanalOptions.
    /// </summary>
    public class SelectedAutoCanalSelector : IDbEditorNewObject
    {
        public object Select() => CanalOptions.Instance.CanalDataObjectSelector<DbCanalMountSystem>();
    }
}
