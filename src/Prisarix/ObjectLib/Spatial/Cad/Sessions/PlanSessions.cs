/*
 * Keeps one SheetSession per paper and database and uses it to carry edits both ways between the
 * editor drawing and the spatial model. Editor events record moved, erased, copied or undone
 * objects in the active session and ask the scheduler to run FlushActive once things are quiet. A
 * product change or a settled drawing also leads to a flush. A flush writes the captured edits,
 * style changes and undos into the model through the session's log, then reconciles the sheet's
 * objects against the plan content when the session is dirty or the product version has moved on.
 * Activate must run before any of this, since it subscribes every handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

// One drawing session per sheet and document. Edits made in the editor are written
// back to the model, and the sheet is drawn again from the model when it changed.
[Component]
public sealed class PlanSessions : CwComponent, IPlanSessions
{
    private readonly IPlanDrawing _drawing;
    private readonly ISpatialProduct _product;
    private readonly IPlanScheduler _scheduler;
    private readonly IGeneralEventReactor _events;
    /// <summary>
    /// Created once in the constructor and handed to every WhenQuiet call, so each call passes the
    /// same delegate instance.
    /// </summary>
    private readonly Action _flush;
    /// <summary>
    /// Keyed by paper id and database handle, so the same paper number in two open documents gets
    /// separate sessions. Entries are removed when their document closes, or all at once when no
    /// product is open.
    /// </summary>
    private readonly Dictionary<(int PaperId, nint Database), SheetSession> _sheets = new Dictionary<(int PaperId, nint Database), SheetSession>();

    public PlanSessions(IPlanDrawing drawing, ISpatialProduct product, IPlanScheduler scheduler,
        IGeneralEventReactor events)
    {
        Guard.ThrowIf.Argument.IsNull(drawing, nameof(drawing));
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(scheduler, nameof(scheduler));
        Guard.ThrowIf.Argument.IsNull(events, nameof(events));

        _drawing = drawing;
        _product = product;
        _scheduler = scheduler;
        _events = events;
        _flush = FlushActive;
    }

    // The paper of an open plan, that is the one with a plan.
    public int? ActivePlanPaper
    {
        get
        {
            var paper = _drawing.ActivePaperId;
            // Null when no paper is active or the model has no plan for it. Read yielding its
            // false fallback also gives null.
            return paper is { } id && _product.Read(model => model.Plans.OfPaper(id) != null, false) ? id : null;
        }
    }

    public override void Activate()
    {
        _events.ObjectsMoved += OnObjectsMoved;
        _events.ObjectsErased += OnObjectsErased;
        _events.ObjectsCopied += OnObjectsCopied;
        _events.UndoEnded += OnUndoEnded;
        _product.Changed += OnProductChanged;
        _scheduler.Settled += OnSettled;
        _scheduler.ChangedAtPrompt += OnChangedAtPrompt;
        _drawing.DocumentClosing += OnDocumentClosing;
    }

    public override void Deactivate()
    {
        _events.ObjectsMoved -= OnObjectsMoved;
        _events.ObjectsErased -= OnObjectsErased;
        _events.ObjectsCopied -= OnObjectsCopied;
        _events.UndoEnded -= OnUndoEnded;
        _product.Changed -= OnProductChanged;
        _scheduler.Settled -= OnSettled;
        _scheduler.ChangedAtPrompt -= OnChangedAtPrompt;
        _drawing.DocumentClosing -= OnDocumentClosing;
    }

    public void Reconcile() => FlushActive();

    public ImmutableArray<int> PapersWithoutFloor()
    {
        var papers = _drawing.Papers();
        // Takes each level's first plan among the drawing's papers and keeps each paper once, in
        // level order.
        var sheets = _product.Read(
            model => model.Levels.InOrder
                .Select(level => model.Plans.FirstOf(level, papers))
                .OfType<DbSpatialPlan>()
                .Select(plan => plan.PaperId)
                .Distinct()
                .ToImmutableArray(),
            ImmutableArray<int>.Empty);
        // With no plan papers, the drawing is never asked which papers have floors.
        if (sheets.IsEmpty)
        {
            return sheets;
        }
        var floors = new HashSet<int>(_drawing.PapersWithFloor());
        return sheets.Where(paper => !floors.Contains(paper)).ToImmutableArray();
    }

    public void Redraw()
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        Flush(sheet);
        // Flushes first so pending edits reach the model, then draws with anew set. That sends
        // every keyed object to reconciliation with an empty hash.
        Draw(sheet, true);
    }

    public bool PlaceOnActive(Placing placing, PlanPoint sheetPoint)
    {
        Guard.ThrowIf.Argument.IsNull(placing, nameof(placing));
        return WriteOnActive((model, plan, log) => log.Placed(model, plan, placing, sheetPoint));
    }

    public int? PlaceInRoomOnActive(ImmutableArray<Placing> placings, PlanPoint sheetPoint)
    {
        // Stays 0 when there is no active sheet or no plan, since the edit never runs then. A null
        // from the log makes the edit report false and is returned as it is.
        int? placed = 0;
        WriteOnActive((model, plan, log) =>
        {
            placed = log.PlacedInRoom(model, plan, placings, sheetPoint);
            return placed > 0;
        });
        return placed;
    }

    public bool AddRoomOnActive(ImmutableArray<PlanPoint> sheetVertices) =>
        WriteOnActive((model, plan, log) => log.Created(model, plan, sheetVertices) != null);

    // Edits the paper's plan through its log, on the open product's lock, and
    // redraws. `false` when the sheet has no plan of its own.
    private bool WriteOnActive(Func<SpatialModel, DbSpatialPlan, PlanEditLog, bool> edit)
    {
        var sheet = Active();
        if (sheet == null)
        {
            return false;
        }
        var ok = _product.Write(model =>
        {
            var plan = model.Plans.OfPaper(sheet.PaperId);
            return plan != null && edit(model, plan, sheet.Log);
        });
        // Flushes even when the edit reports false, so whatever the write did is reconciled.
        Flush(sheet);
        return ok;
    }

    private void OnObjectsMoved(GlobalId[] ids)
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        // Only records the ids; the model is written later, by the scheduled flush.
        sheet.Moved(ids);
        _scheduler.WhenQuiet(_flush);
    }

    private void OnObjectsErased(GlobalId[] ids)
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        sheet.Erased(ids);
        _scheduler.WhenQuiet(_flush);
    }

    private void OnObjectsCopied(GlobalId[] ids)
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        sheet.Copied(ids);
        _scheduler.WhenQuiet(_flush);
    }

    private void OnUndoEnded()
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        sheet.Undone();
        _scheduler.WhenQuiet(_flush);
    }

    private void OnProductChanged(object? e, EventArgs? _)
    {
        // Any product change schedules a flush, where the version check decides whether to draw.
        _scheduler.WhenQuiet(_flush);
    }

    private void OnDocumentClosing(nint database)
    {
        // The keys are copied with ToList before removal, because a Dictionary cannot be changed
        // while its keys are being enumerated.
        foreach (var shown in _sheets.Keys.Where(shown => shown.Database == database).ToList())
        {
            _sheets.Remove(shown);
        }
    }

    // The drawing settled: when nothing was captured but the shown objects have
    // shifted, it is taken as an undo before the sheet is flushed.
    private void OnSettled()
    {
        var sheet = Active();
        if (sheet == null)
        {
            return;
        }
        // The shown standing is read once and used both for the shift test and for the flush, so
        // both see the same snapshot.
        var standing = sheet.ReadShown(_drawing);
        if (!sheet.HasCaptured && sheet.HasShifted(standing))
        {
            sheet.Undone();
        }
        Flush(sheet, standing);
    }

    // At the prompt, the drawing's pending events are checked while a plan sheet is open.
    private void OnChangedAtPrompt()
    {
        if (ActivePlanPaper != null)
        {
            _drawing.CheckEvents();
        }
    }

    private void FlushActive()
    {
        var sheet = Active();
        if (sheet != null)
        {
            Flush(sheet);
        }
    }

    /// <summary>
    /// Reads the shown standing fresh, for callers that have not read it themselves.
    /// </summary>
    private void Flush(SheetSession sheet) => Flush(sheet, sheet.ReadShown(_drawing));

    // Writes a sheet's captured edits and draws the sheet again whenever anything has
    // changed or the product's version differs from the one last drawn.
    private void Flush(SheetSession sheet, ImmutableArray<Standing> standing)
    {
        // Order matters here. The log forgets outside changes before captured edits are written,
        // and undos are written last, after moves, erases and style changes.
        ShowLayers(sheet);
        ForgetChangedElsewhere(sheet);
        WriteCaptured(sheet);
        WriteRestyled(sheet, standing);
        WriteUndone(sheet);
        // Example: with nothing captured and version 7 both last drawn and current, the flush ends
        // here; if the product is at 8, the sheet is drawn.
        if (!sheet.IsDirty && sheet.Version == _product.Version)
        {
            return;
        }
        Draw(sheet, false);
    }

    private void ShowLayers(SheetSession sheet)
    {
        var is3D = _drawing.IsIn3D;
        // Skips when the layers already match the 3D state, or when the paper has no plan, which
        // includes Read yielding its false fallback. The remembered state then stays unchanged, so
        // a later flush tries again.
        if (sheet.LayersFor3D == is3D || _product.Read(model => model.Plans.OfPaper(sheet.PaperId) != null, false) == false)
        {
            return;
        }
        _drawing.ShowLayersFor3D(is3D);
        sheet.LayersFor3D = is3D;
    }

    private void ForgetChangedElsewhere(SheetSession sheet)
    {
        // The product version equals the one last recorded for this sheet, so there is nothing to
        // forget.
        if (sheet.Version == _product.Version)
        {
            return;
        }
        _product.Read(model =>
        {
            var plan = model.Plans.OfPaper(sheet.PaperId);
            if (plan != null)
            {
                sheet.Log.ForgetChangedElsewhere(model, plan);
            }
            return true;
        }, false);
    }

    private SheetSession? Active()
    {
        // When Read yields its false fallback, every session is dropped and no sheet is active.
        if (!_product.Read(_ => true, false))
        {
            _sheets.Clear();
            return null;
        }
        if (_drawing.ActivePaperId is not { } paper)
        {
            return null;
        }
        var shown = (paper, _drawing.ActiveDatabase);
        if (_sheets.TryGetValue(shown, out var sheet))
        {
            return sheet;
        }
        // A paper seen for the first time in this database gets a new session even if it has no
        // plan; the writes check for the plan separately.
        sheet = new(paper);
        _sheets.Add(shown, sheet);
        return sheet;
    }

    private void WriteCaptured(SheetSession sheet)
    {
        var moved = sheet.TakeMoved(_drawing);
        var erased = sheet.TakeErased(_drawing);
        // Copies only mark the sheet dirty; they are not written to the model here.
        if (sheet.TakeCopied(_drawing))
        {
            sheet.IsDirty = true;
        }
        if (moved.IsEmpty && erased.IsEmpty)
        {
            return;
        }
        sheet.IsDirty = true;
        _product.Write(model =>
        {
            var plan = model.Plans.OfPaper(sheet.PaperId);
            // The non-short-circuit | makes both Moved and Erased run even when the first returns
            // true. Because | binds tighter than &&, both are skipped when the plan is gone.
            return plan != null && sheet.Log.Moved(model, plan, moved) | sheet.Log.Erased(model, plan, erased);
        });
        if (!erased.IsEmpty)
        {
            // Notes are swept only after an erase.
            _drawing.SweepNotes();
        }
    }

    private void WriteRestyled(SheetSession sheet, ImmutableArray<Standing> standing)
    {
        var restyled = sheet.TakeRestyled(standing);
        if (restyled.IsEmpty)
        {
            return;
        }
        // Restyle comes before | written, so every captured sign is restyled even after one has
        // already returned true.
        _product.Write(model => restyled.Aggregate(false, (written, sign) => Restyle(model.Places, sign) | written));
    }

    private static bool Restyle(SpatialPlaces places,
        (SpatialKey Key, SignStand Before, SignStand After) sign
    )
    {
        // The sign is set only when it changed, but the height is always set. Example: an
        // unchanged sign with a new height calls only SetHeight.
        var turned = sign.After.Sign != sign.Before.Sign
            && places.SetSign(sign.Key, sign.After.Sign);
        return places.SetHeight(sign.Key, sign.After.Height) | turned;
    }

    private void WriteUndone(SheetSession sheet)
    {
        if (!sheet.TakeUndone())
        {
            return;
        }
        // An undo marks the sheet dirty even when nothing is logged, so the sheet is drawn again.
        sheet.IsDirty = true;
        var logged = sheet.Log.Keys;
        if (logged.IsEmpty)
        {
            return;
        }
        // The states are read from the drawing before the write begins.
        var states = States(logged);
        _product.Write(model =>
        {
            var plan = model.Plans.OfPaper(sheet.PaperId);
            return plan != null && sheet.Log.Undone(model, plan, states);
        });
    }

    // What every logged object stands as now: its pose when it is drawn, none when it is not.
    private ImmutableArray<SheetState> States(ImmutableArray<SpatialKey> logged)
    {
        // Example: logged A, B and C, where A is drawn with a pose and B is drawn without one,
        // gives A with its pose, then B and C with none. Drawn objects whose key is not logged are
        // skipped.
        var went = new HashSet<SpatialKey>(logged);
        var shown = new HashSet<SpatialKey>();
        var states = ImmutableArray.CreateBuilder<SheetState>();
        foreach (var id in _drawing.Objects())
        {
            if (!went.Contains(id.Key))
            {
                continue;
            }
            if (_drawing.PoseOf(id.Id) is { } pose)
            {
                states.Add(new(id.Key, pose));
                shown.Add(id.Key);
            }
        }
        foreach (var key in logged.Where(key => !shown.Contains(key)))
        {
            states.Add(new(key, null));
        }
        return states.ToImmutable();
    }

    // Lays out the drawing from what the model stands as and records the result against
    // the product version it came from.
    private void Draw(SheetSession sheet, bool anew)
    {
        // The version is taken before the model is read and handed to Reconciled along with what
        // is on the sheet.
        var version = _product.Version;
        var paper = sheet.PaperId;
        var papers = _drawing.Papers();
        var drawn = _product.Read<(ImmutableArray<PlanItem> Items, ImmutableArray<PlanPoint> Outline)?>(
            model =>
            {
                var plan = model.Plans.OfPaper(paper);
                // A paper without a plan is drawn as empty content and an empty outline.
                return plan == null ? (ImmutableArray<PlanItem>.Empty, ImmutableArray<PlanPoint>.Empty)
                    : (Plans.PlanContent.Of(model, plan),
                        Plans.PlanFloorOutline.Of(model, plan, papers, _drawing.TracePoints()));
            },
            null);
        // Read yielded its null fallback, so nothing is reconciled or recorded.
        if (drawn is not { } read)
        {
            return;
        }
        var (shown, outline) = read;
        var found = new Dictionary<SpatialKey, PlanItem>();
        foreach (var item in shown)
        {
            // The first item for a key is kept; later items with the same key are ignored.
            found.TryAdd(item.Key, item);
        }
        var wanted = ImmutableArray.CreateBuilder<PlanObject<GlobalId>>();
        var onSheet = new List<(GlobalId Id, SpatialKey Key, PlanPose Pose, SignStand? Sign)>();
        var erased = 0;
        foreach (var entity in _drawing.Objects())
        {
            // Objects with an empty key go into the wanted list unchanged and are counted. The
            // count is passed to ReportCopiesErased after drawing.
            if (entity.Key.IsEmpty)
            {
                erased++;
                wanted.Add(entity);
                continue;
            }
            var pose = _drawing.PoseOf(entity.Id);
            if (pose is { } at)
            {
                onSheet.Add((entity.Id, entity.Key, at, _drawing.SignOf(entity.Id)));
            }
            var moved = false;
            // An object counts as moved only when it has a pose, its item exists with the same
            // hash, and its pose is not near the item's pose.
            if (pose is { } placed && found.TryGetValue(entity.Key, out var wanting) && entity.Hash == wanting.Hash)
            {
                moved = !placed.IsNear(wanting.Pose);
            }
            // When drawing anew or after a move, the object reaches PlanReconciliation with a
            // blanked hash instead of the one it carries.
            wanted.Add(anew || moved ? entity with { Hash = string.Empty } : entity);
        }
        var current = wanted.ToImmutable();
        var difference = Plans.PlanReconciliation.Of(shown, current);
        if (!difference.IsEmpty)
        {
            _drawing.Apply(difference with { Anew = anew });
            // After applying the difference, the sheet is read again, because the poses gathered
            // in the loop were taken before the change.
            onSheet = Shown();
        }
        // The floor outline is shown even when no objects changed.
        _drawing.ShowFloor(outline);
        sheet.Reconciled(version, onSheet);
        if (erased > 0)
        {
            _product.ReportCopiesErased(erased);
        }
    }

    private List<(GlobalId Id, SpatialKey Key, PlanPose Pose, SignStand? Sign)> Shown()
    {
        var shown = new List<(GlobalId Id, SpatialKey Key, PlanPose Pose, SignStand? Sign)>();
        foreach (var entity in _drawing.Objects())
        {
            // Uses the same filter as the loop in Draw: keyed objects that have a pose.
            if (!entity.Key.IsEmpty && _drawing.PoseOf(entity.Id) is { } pose)
            {
                shown.Add((entity.Id, entity.Key, pose, _drawing.SignOf(entity.Id)));
            }
        }
        return shown;
    }
}
