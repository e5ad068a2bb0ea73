/*
 * Reads and edits the plan objects on the current paper of the open CAD document, and builds 3D
 * view parts for place bodies. CadPlanDrawing opens a new net for each public call. It finds plan
 * nodes through the bank by type code and paints, restyles or deletes them. Apply sweeps notes,
 * then erases, then redraws, then adds, and links new or replacement signs to trace ends. The
 * DocumentClosing event holds the app-level subscription only while it has handlers. PlanBodyParts
 * is a body visitor that places box, graphic and room geometry relative to one fixed elevation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing {
  [Component]
  public sealed class CadPlanDrawing : IPlanDrawing {
    /// <summary>
    /// Type codes queried from the bank, together with the element types, when listing the plan
    /// nodes on the current paper.
    /// </summary>
    private static readonly ImmutableArray<int> PlanTypes =
        ImmutableArray.Create(7001, 7002, 7003, 7005);
    private readonly IAcadNetFactory _netFactory;
    private readonly IWoBankCollection _bank;
    private readonly IAcadDBSetter _dbSetter;
    private readonly IEngProjectService _project;
    private readonly ICwCadDocService _document;
    private readonly ICadDocumentScale _documentScale;
    private readonly ICadShowOnPlanService _showOnPlan;
    private readonly IAcadAppEventService _appEvents;
    private readonly IPlanLayers _layers;
    private readonly IPlanSignElements _elements;
    private readonly IPlanSignNotes _notes;
    private readonly PlanTools _tools;
    private readonly PlanFloorDrawing _floor;
    private readonly PlanStanding _standing;
    /// <summary>
    /// Handler chain behind DocumentClosing; it is null exactly when nothing is subscribed, which
    /// drives the app event subscription.
    /// </summary>
    private Action<nint>? _documentClosing;

    public CadPlanDrawing(IAcadNetFactory netFactory, IObjectDataAccessComponent objects
      , IWoObjectFactory objectFactory, IWoBankCollection bank, IAcadDBSetter dbSetter, IEngProjectService project
      , ICwCadDocService document, ICadDocumentScale documentScale, ICadShowOnPlanService showOnPlan
      , ICwCadFontManager fonts, IPlanSignElements elements, IPlanSignNotes notes
      , IAcadAppEventService appEvents, IPlanLayers layers) {
      Guard.ThrowIf.Argument.IsNull(netFactory);
      Guard.ThrowIf.Argument.IsNull(objects);
      Guard.ThrowIf.Argument.IsNull(objectFactory);
      Guard.ThrowIf.Argument.IsNull(bank);
      Guard.ThrowIf.Argument.IsNull(dbSetter);
      Guard.ThrowIf.Argument.IsNull(project);
      Guard.ThrowIf.Argument.IsNull(document);
      Guard.ThrowIf.Argument.IsNull(documentScale);
      Guard.ThrowIf.Argument.IsNull(showOnPlan);
      Guard.ThrowIf.Argument.IsNull(fonts);
      Guard.ThrowIf.Argument.IsNull(elements);
      Guard.ThrowIf.Argument.IsNull(notes);
      Guard.ThrowIf.Argument.IsNull(appEvents);
      Guard.ThrowIf.Argument.IsNull(layers);
      _netFactory = netFactory;
      _bank = bank;
      _dbSetter = dbSetter;
      _project = project;
      _document = document;
      _documentScale = documentScale;
      _showOnPlan = showOnPlan;
      _appEvents = appEvents;
      _layers = layers;
      _elements = elements;
      _notes = notes;
      // These helpers are built here instead of injected, and share the same elements, layers and
      // factories passed to this class.
      _tools = new PlanTools(objectFactory, new PlanLabel(fonts), elements, layers);
      _floor = new PlanFloorDrawing(netFactory, objectFactory, bank, layers);
      _standing = new PlanStanding(objects);
    }

    public int? ActivePaperId {
      get {
        // There is no active paper unless a project is open and the current page belongs to it.
        if (!_project.IsProjectOpened() || !_project.isCurrentPageInProject()) {
          return null;
        }
        return _dbSetter.GetCurrentPaperId();
      }
    }

    public nint ActiveDatabase {
      get {
        var database = _document.WorkingDatabase().CadDatabase;
        // Without a working CAD database the handle is 0.
        if (database is null) {
          return 0;
        }
        // The wrapper is released in finally even if reading the handle throws; the returned value
        // is the raw handle read before release.
        try {
          return database.GetDatabase();
        } finally {
          database.Release();
        }
      }
    }

    public event Action<nint>? DocumentClosing {
      add {
        // Subscribes to the app event only for the first handler, so a single OnDocToBeDestroyed
        // subscription serves any number of handlers.
        if (_documentClosing is null) {
          _appEvents.DocToBeDestroyed += OnDocToBeDestroyed;
        }
        _documentClosing += value;
      }
      remove {
        _documentClosing -= value;
        // Delegate removal yields null once the last handler is gone, and the app event
        // subscription is dropped then.
        if (_documentClosing is null) {
          _appEvents.DocToBeDestroyed -= OnDocToBeDestroyed;
        }
      }
    }

    public bool IsQuiescent => _document.IsQuiescentState();

    public bool IsIn3D => _layers.IsIn3D;

    public void ShowLayersFor3D(bool in3D) {
      _layers.ShowFor3D(_dbSetter.GetCurrentPaperId(), in3D);
    }

    public ImmutableArray<PlanObject<GlobalId>> Objects() {
      IAcadNet net = _netFactory.NewNet();
      var scale = PaperScale();
      var builder = ImmutableArray.CreateBuilder<PlanObject<GlobalId>>();
      foreach (IPlanNode node in Nodes(net)) {
        // The hash is reported only for nodes drawn as signs at the current scale, excluding sign
        // nodes whose StandsAtHeight is false; every other node reports an empty hash.
        var hash = IsDrawnAsSign(node, scale) && node is not PlanSignNode { StandsAtHeight: false } ? node.Hash : string.Empty;
        builder.Add(new PlanObject<GlobalId>(node.AcId, node.Key, hash));
      }
      return builder.ToImmutable();
    }

    /// <summary>
    /// Each lookup uses a fresh net; the result is null when the object is not alive or is not a
    /// plan node.
    /// </summary>
    public PlanPose? PoseOf(GlobalId id) => Open(_netFactory.NewNet(), id)?.Pose;

    public SignStand? SignOf(GlobalId id) => Open(_netFactory.NewNet(), id)?.Stand;

    public ImmutableArray<Standing> StandingOf(ImmutableArray<GlobalId> ids) {
      // The capacity equals ids.Length and one entry is added per id, which MoveToImmutable
      // requires.
      var builder = ImmutableArray.CreateBuilder<Standing>(ids.Length);
      foreach (GlobalId id in ids) {
        builder.Add(_standing.Of(id));
      }
      return builder.MoveToImmutable();
    }

    public void Apply(PlanActions<GlobalId> actions) {
      Guard.ThrowIf.Argument.IsNull(actions);
      IAcadNet net = _netFactory.NewNet();
      var scale = PaperScale();
      // Notes on the current paper are swept before any erase, redraw or add.
      _notes.Sweep(net, _dbSetter.GetCurrentPaperId());
      // Ids that are dead or not plan nodes are skipped; notes are removed before the node is
      // deleted.
      foreach (GlobalId id in actions.Erase) {
        IPlanNode? node = Open(net, id);
        if (node is not null) {
          _notes.Remove(node);
          node.Delete();
        }
      }
      foreach ((GlobalId id, PlanItem item) in actions.Redraw) {
        Redraw(net, id, item, scale, actions.Anew);
      }
      // Loose trace ends are gathered on a separate net before anything is added, and only when
      // there are items to add; each new node is then met with them.
      var loose = actions.Add.IsEmpty ? ImmutableArray<LooseEnd>.Empty : SignLinks.Loose(_netFactory.NewNet());
      foreach (PlanItem item in actions.Add) {
        IPlanNode? node = Add(net, item, scale);
        if (node is not null) {
          SignLinks.Meet(node, loose);
        }
      }
    }

    public void SweepNotes() => _notes.Sweep(_netFactory.NewNet(), _dbSetter.GetCurrentPaperId());

    public void CheckEvents() {
      // Pending linker events are checked before the command end is signalled.
      IAcadWoLinker linker = _netFactory.NewNet().ObjectLinker;
      linker.CheckEvents();
      linker.CommandEnded();
    }

    public void ShowFloor(ImmutableArray<PlanPoint> outline) => _floor.Show(outline);

    public ImmutableArray<int> PapersWithFloor() => _floor.Papers();

    public ImmutableArray<PlanPoint> TracePoints() {
      IAcadNet net = _netFactory.NewNet();
      // The current document must be loaded before its trace nodes can be enumerated; only X and Y
      // are kept from each point.
      net.LoadCurrentDocument();
      var builder = ImmutableArray.CreateBuilder<PlanPoint>();
      foreach (AcadTrace trace in net.GetNodes<AcadTrace>()) {
        foreach (Point3d point in trace.GetVertices()) {
          builder.Add(new PlanPoint(point.X, point.Y));
        }
      }
      foreach (AcadVerticalCanalTrace spumka in net.GetNodes<AcadVerticalCanalTrace>()) {
        Point3d point = spumka.AreaPosition;
        builder.Add(new PlanPoint(point.X, point.Y));
      }
      return builder.ToImmutable();
    }

    public void Zoom(GlobalId id) {
      // Zooms to half scale, selects the object, and does not wait for user input.
      _showOnPlan.ShowObject(id, new ShowObjectSettings {
        ZoomScale = 0.5,
        Select = true,
        WaitUserInput = false
      });
    }

    public ImmutableArray<int> Papers() => ProjectPapers.Papers(_project);

    public bool ShowPaper(int paperId) {
      var pagePath = ProjectPapers.PathOf(_project, paperId);
      // False when the paper has no page path or showing it does not return Ok.
      return pagePath is not null && CadWindowHelper.ShowPaper(_project, pagePath) == ErrCode.Ok;
    }

    private void Redraw(IAcadNet net, GlobalId id, PlanItem item, double paperScale, bool anew) {
      IPlanNode? node = Open(net, id);
      // KeepsInPlace runs last because it changes the node as a side effect; the node is updated
      // in place only when not forced anew and already drawn as a sign.
      if (!anew && node is not null && IsDrawnAsSign(node, paperScale) && KeepsInPlace(node, item)) {
        return;
      }
      // Trace ends are read from the old node before it is deleted. The new node joins them before
      // deletion and follows them afterwards. If painting fails, the old node is still deleted.
      var ends = node is null ? ImmutableArray<TraceEnd>.Empty : SignLinks.Of(node);
      IPlanNode? added = Add(net, item, paperScale);
      if (added is not null) {
        SignLinks.Join(added, ends);
      }
      if (node is not null) {
        _notes.Remove(node);
        node.Delete();
      }
      if (added is not null) {
        SignLinks.Follow(added, ends);
      }
    }

    private bool KeepsInPlace(IPlanNode node, PlanItem item) {
      if (node is PlanSignNode sign) {
        // Lines are snapshotted before restyling so a change can be detected; notes are refreshed
        // only when the lines differ.
        var lines = sign.Lines;
        // A false result from the restyle visitor means the sign cannot be restyled in place, and
        // the caller replaces it.
        if (!item.Look.Accept(new PlanSignRestyle(_elements, sign, item))) {
          return false;
        }
        if (!lines.SequenceEqual(sign.Lines)) {
          _notes.Refresh(sign);
        }
        return true;
      }
      // A plain plan node stays when it carries the same body, shows the same look and its pose is
      // near the item's; only its key and hash are re-cached and saved.
      if (node is PlanNode plan && plan.Carries(item.Body) && plan.Shows(item.Look)
          && plan.Pose.IsNear(item.Pose)) {
        plan.Cache(item.Key, item.Hash);
        plan.SaveMe();
        return true;
      }
      return false;
    }

    private IPlanNode? Add(IAcadNet net, PlanItem item, double paperScale) {
      // The painter visitor returns null for looks it cannot draw, and then nothing is added.
      IPlanNode? node = item.Look.Accept(new PlanNodePainter(_tools, net, item, paperScale));
      if (node is null) {
        return null;
      }
      // The cache, rotation and connection point are set before the save, and the body is shown
      // afterwards; sign nodes also get notes at the paper scale.
      node.Cache(item.Key, item.Hash);
      node.Turn(item.Pose.Rotation);
      node.AddConnectionPoint();
      node.SaveMe();
      node.ShowBody();
      if (node is PlanSignNode signNode) {
        _notes.Add(signNode, paperScale);
      }
      return node;
    }

    /// <summary>
    /// A node counts as a sign only when it is drawn at this scale, sits on a sign layer and has a
    /// connection point.
    /// </summary>
    private bool IsDrawnAsSign(IPlanNode node, double paperScale) => node.IsDrawnAt(paperScale) && _layers.HoldsSign(node)
        && !node.LacksConnectionPoint;

    /// <summary>
    /// Lazily yields nodes, so each enumeration queries the bank again. Types whose query does not
    /// return Ok, and ids that do not open as plan nodes, are skipped.
    /// </summary>
    private IEnumerable<IPlanNode> Nodes(IAcadNet net) {
      foreach (int type in PlanTypes.Concat(_elements.Types)) {
        if (_bank.GetCurrentPaperObjects(out GlobalId[] by, type) != ErrCode.Ok) {
          continue;
        }
        foreach (GlobalId id in by) {
          if (net.OpenObject(id) is IPlanNode plan) {
            yield return plan;
          }
        }
      }
    }

    private static IPlanNode? Open(IAcadNet net, GlobalId id) {
      // Liveness is checked first, so deleted ids yield null instead of being opened.
      return net.ObjectDataAccess.IsObjectAlive(id) ? net.OpenObject(id) as IPlanNode : null;
    }

    private double PaperScale() {
      var scale = _documentScale.GetPaperScale(_dbSetter.GetCurrentPaperId());
      // A non-positive scale falls back to 1; for example, 0 becomes 1.
      return scale > 0 ? scale : 1;
    }

    /// <summary>
    /// Only the database handle is forwarded to subscribers.
    /// </summary>
    private void OnDocToBeDestroyed(nint e, nint database) => _documentClosing?.Invoke(database);
  }

  /// <summary>
  /// Builds the view parts for each body kind, placed relative to the elevation given at
  /// construction.
  /// </summary>
  public sealed class PlanBodyParts : IPlaceBodyVisitor<ImmutableArray<IViewPart>> {
    private readonly double _elevation;

    public PlanBodyParts(double elevation) {
      _elevation = elevation;
    }

    public ImmutableArray<IViewPart> Box(BoxBody body) {
      Guard.ThrowIf.Argument.IsNull(body);
      // Places the box centre relative to the elevation, with the anchor choosing an offset within
      // plus or minus half the height. If the anchor yields -h/2 for a height of 2, then z =
      // elevation + 1.
      var z = _elevation - body.Anchor.HeightBetween(-body.Height / 2, body.Height / 2);
      var part = new BoxViewPart(new Point3d(0, 0, z), body.Width, body.Depth, body.Height, true);
      return ImmutableArray.Create<IViewPart>(part);
    }

    public ImmutableArray<IViewPart> Graphic(GraphicBody body) {
      Guard.ThrowIf.Argument.IsNull(body);
      var shift = ShiftOf(body);
      // Entities are shifted so the graphic's bounding box is centred on the origin in X and Y,
      // with Z offset by the anchor, and then drawn at the elevation.
      var part = new Prisarix.Acad.ViewParts.GraphicsViewPart(true) {
        Center = new Point3d(0, 0, _elevation),
        GraphicsEntities = body.Graphic.Entities.Select(entity => entity.TransformBy(shift, Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ))
            .ToList()
      };
      return ImmutableArray.Create<IViewPart>(part);
    }

    internal static Point3d ShiftOf(GraphicBody body) {
      Guard.ThrowIf.Argument.IsNull(body);
      var box = body.Graphic.BoundBox;
      var min = box.Min;
      var max = box.Max;
      // The X and Y shift is minus the box centre. For example, min X 2 and max X 6 give a shift
      // of -4.
      return new Point3d(-(min.X + max.X) / 2d, -(min.Y + max.Y) / 2d, -body.Anchor.HeightBetween(min.Z, max.Z));
    }

    public ImmutableArray<IViewPart> Room(RoomBody body) {
      Guard.ThrowIf.Argument.IsNull(body);
      var floor = _elevation;
      var ceiling = _elevation + body.Height;
      var points = body.Contour.Points;
      // Three lines are added per contour point: floor edge, ceiling edge and a vertical at the
      // first point. The modulo closes the contour, so 4 points give 12 lines, the last edges
      // running from point 3 to 0. An empty contour gives an empty array.
      var builder = ImmutableArray.CreateBuilder<IViewPart>(points.Length * 3);
      for (var i = 0; i < points.Length; i++) {
        PlanPoint first = points[i];
        PlanPoint second = points[(i + 1) % points.Length];
        builder.Add(new LineViewPart(new Point3d(first.X, first.Y, floor), new Point3d(second.X, second.Y, floor), true));
        builder.Add(new LineViewPart(new Point3d(first.X, first.Y, ceiling), new Point3d(second.X, second.Y, ceiling), true));
        builder.Add(new LineViewPart(new Point3d(first.X, first.Y, floor), new Point3d(first.X, first.Y, ceiling), true));
      }
      return builder.MoveToImmutable();
    }
  }
}
