using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
///   <see cref="ProjectModel"/>'s view of the project's cables.
/// </summary>
public sealed class ProjectCables
{
  private readonly IProjectStore _store;
  private readonly ProjectTreeCache _tree;
  private readonly CabinetLayoutCache _layouts;
  private readonly AsuPlaceables _placeables;

  internal ProjectCables(IProjectStore store, ProjectTreeCache tree, CabinetLayoutCache layouts, AsuPlaceables placeables)
  {
    Guard.ThrowIf.Argument.IsNull(store, nameof(store));
    Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));
    Guard.ThrowIf.Argument.IsNull(layouts, nameof(layouts));
    Guard.ThrowIf.Argument.IsNull(placeables, nameof(placeables));

    _store = store;
    _tree = tree;
    _layouts = layouts;
    _placeables = placeables;
  }

  /// <summary>
  ///   The project's cable lines, as the current layouts place them.
  /// </summary>
  public ImmutableArray<CableLine> Lines()
  {
    // The tree is read once so the layouts and lines come from the same snapshot.
    ProjectTree tree = _tree.Current;
    return CableLines.Of(tree, _layouts.Of(tree), _placeables);
  }

  /// <summary>
  ///   The project's cable lines, as a layout not yet applied places them.
  /// </summary>
  public ImmutableArray<CableLine> Lines(CabinetLayout layout)
  {
    Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
    return CableLines.Of(_tree.Current, layout, _placeables);
  }

  /// <summary>
  ///   The lines that no catalogue cable has been matched to.
  /// </summary>
  public ImmutableArray<CableLineKey> WithoutCable() =>
    Lines().Where(line => line.Cable is null).Select(line => line.Key).ToImmutableArray();

  /// <summary>
  ///   The lines with a span on a part or on any element under it.
  /// </summary>
  public ImmutableArray<CableLine> LinesUnder(DbAsuSystemElement part)
  {
    Guard.ThrowIf.Argument.IsNull(part, nameof(part));

    ProjectTree tree = _tree.Current;
    // A set of ids, so each line's spans are checked against it without rescanning the tree.
    var elements = tree.ElementsUnder(part).Select(element => element.DbId).ToHashSet();

    return CableLines.Of(tree, _layouts.Of(tree), _placeables)
      .Where(line => line.Spans.Any(span => span.Element is { } element && elements.Contains(element.DbId)))
      .ToImmutableArray();
  }

  /// <summary>
  ///   Runs an edit and tells which lines without a cable it brought in.
  /// </summary>
  public ImmutableArray<CableLine> StartedBy(Action edit)
  {
    Guard.ThrowIf.Argument.IsNull(edit, nameof(edit));
    return StartedBy(() => { edit(); return true; }).Lines;
  }

  /// <summary>
  ///   Runs an edit and, alongside its result, tells which lines without a cable it brought in.
  /// </summary>
  public StartedLines<T> StartedBy<T>(Func<T> edit)
  {
    Guard.ThrowIf.Argument.IsNull(edit, nameof(edit));

    // Taken before the edit, so only lines that lacked a cable after it but not before count; a
    // line that already lacked one is not reported again.
    var before = WithoutCable().ToHashSet();
    T result = edit();

    return new(result, Lines().Where(line => line.Cable is null && !before.Contains(line.Key)).ToImmutableArray());
  }

  /// <summary>
  ///   Gives each of the lines the catalogue cable, or takes it off when it is null.
  /// </summary>
  public bool SetCable(ImmutableArray<CableLineKey> lines, IDbObject? cable)
  {
    ProjectTree tree = _tree.Current;
    // Duplicate keys are dropped so a line is edited once; All stops at the first line that fails,
    // leaving earlier lines changed.
    return lines.Distinct().All(line => EditLine(tree, line, row => Choose(row, cable)));
  }

  /// <summary>
  ///   Gives a cable line a marking of its own.
  /// </summary>
  public bool SetMarking(CableLineKey line, string marking)
  {
    // A null marking counts as empty, so it clears the marking; surrounding spaces are not kept,
    // and a marking of only spaces is empty too.
    string given = marking?.Trim() ?? string.Empty;
    return EditLine(_tree.Current, line, row => row.Marking = given);
  }

  /// <summary>
  ///   Includes a cable line in the specification, or withholds it from it.
  /// </summary>
  public bool SetInSpecification(CableLineKey line, bool included) =>
    EditLine(_tree.Current, line, row => row.ExcludedFromSpecification = !included);

  /// <summary>
  ///   Sets a span's length by hand, or removes the hand-set length when none is given.
  /// </summary>
  public bool SetManualLength(CableSpanKey span, ManualCableLength length)
  {
    ProjectTree tree = _tree.Current;

    // An existing span row is updated in place or removed when the length is unset.
    if (tree.Cables.FirstOrDefault(cable => CableSpanKey.Of(cable) == span) is { } existing)
    {
      if (!length.IsSet)
      {
        return _store.Remove(existing);
      }

      existing.Length = length.Metres;
      existing.LengthFixed = length.OnlyByHand;
      _store.Save(existing);
      return true;
    }

    // Nothing stored and nothing to set: already in the wanted state.
    if (!length.IsSet)
    {
      return true;
    }

    // A span whose owner is not in the current tree cannot get a new row.
    if (span.OwnerIn(tree) is not { } owner)
    {
      return false;
    }

    _store.Add<DbAsuCable>(added =>
    {
      owner(added);
      added.Length = length.Metres;
      added.LengthFixed = length.OnlyByHand;
    });
    return true;
  }

  /// <summary>
  /// Applies a change to a cable line's row. An existing row that no longer holds anything is
  /// removed, otherwise saved; a new row is added to its owner only when it holds something.
  /// False if the line's owner is not in the tree.
  /// </summary>
  private bool EditLine(ProjectTree tree, CableLineKey line, Action<DbAsuCableLine> choose)
  {
    // A line has at most one row; lines with no row yet have no stored row, so a key match here
    // means an edit, and anything else may create one.
    if (tree.CableLines.FirstOrDefault(candidate => CableLineKey.Of(candidate) == line) is { } existing)
    {
      choose(existing);

      // An edit that leaves the row empty deletes it, so clearing the cable, marking and exclusion
      // returns the line to having no row at all.
      if (!Chooses(existing))
      {
        return _store.Remove(existing);
      }

      _store.Save(existing);
      return true;
    }

    // The change is tried on a detached row first, so an edit that chooses nothing adds nothing to
    // the store and still counts as success.
    var row = new DbAsuCableLine();
    choose(row);

    if (!Chooses(row))
    {
      return true;
    }

    if (line.OwnerIn(tree) is not { } owner)
    {
      return false;
    }

    // The change is applied again to the stored row, after the owner is set, since the detached
    // row is never added.
    _store.Add<DbAsuCableLine>(added =>
    {
      owner(added);
      choose(added);
    });
    return true;
  }

  /// <summary>
  ///   Sets a row's catalogue cable; without one, its catalogue reference is cleared.
  /// </summary>
  private static void Choose(ICatalogReference row, IDbObject? cable)
  {
    row.CatalogObject = cable;

    // Without clearing the table and id, RefersToCatalog could still see the old reference and
    // keep the row alive.
    if (cable is null)
    {
      row.CatalogTable = string.Empty;
      row.CatalogId = 0;
    }
  }

  /// <summary>
  ///   Whether a row holds anything worth keeping - a cable, a marking of its own, or its exclusion from the specification.
  /// </summary>
  private static bool Chooses(DbAsuCableLine row) =>
    row.CatalogObject is not null ||
    CatalogReferences.RefersToCatalog(row) ||
    row.Marking.Length > 0 ||
    row.ExcludedFromSpecification;
}
