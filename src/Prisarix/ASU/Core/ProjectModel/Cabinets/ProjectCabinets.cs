using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using DbAsuCabinetPlacementKind = Prisarix.ObjectLib.ASU.Db.Project.AsuPlacementKind;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// The project's cabinets, their contents and their markings: reading them and their
/// controller layouts, adding, moving, renaming and marking cabinets, including their
/// contents in the device specification, putting devices into them and deleting them.
/// </summary>
public sealed class ProjectCabinets
{
    /// <summary>The fact table this component mutates.</summary>
    private readonly IProjectStore _store;

    /// <summary>The object view over the fact tables.</summary>
    private readonly ProjectTreeCache _tree;

    /// <summary>
    /// The diagram's controller layouts (<see cref="Layout"/>) — the cabinets standing in it
    /// among them (<see cref="CabinetLayout.Cabinets"/>).
    /// </summary>
    private readonly CabinetLayoutCache _layouts;

    /// <summary>The named-object masks (<see cref="ProjectMarksCache"/>).</summary>
    private readonly ProjectMarksCache _marks;

    /// <param name="store">The fact table this component mutates.</param>
    /// <param name="tree">The object view this component reads.</param>
    /// <param name="layouts">The diagram layouts (<see cref="CabinetLayout"/>).</param>
    /// <param name="marks">The masks over the named rows.</param>
    internal ProjectCabinets(IProjectStore store, ProjectTreeCache tree, CabinetLayoutCache layouts,
        ProjectMarksCache marks)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(layouts);
        Guard.ThrowIf.Argument.IsNull(marks);

        _store = store;
        _tree = tree;
        _layouts = layouts;
        _marks = marks;
    }

    /// <summary>The controller layouts of the diagram, as read from the fact tables just now.</summary>
    public CabinetLayout Layout() => _layouts.Current;

    /// <summary>Every cabinet of the project, in project order (element order, then the cabinets of each element).</summary>
    public ImmutableArray<DbAsuCabinet> All()
    {
        // The tree is read once so the element order and each element's cabinets come from the
        // same snapshot.
        ProjectTree tree = _tree.Current;
        return tree.ElementsInOrder.SelectMany(element => tree.CabinetsOf(element.DbId)).ToImmutableArray();
    }

    /// <summary>
    /// Adds a new cabinet into <paramref name="element"/>: the element's cabinet mark takes
    /// the next position free, and the cabinet is moved to the end of the element's own
    /// range (old <c>ProjectCabinets.add</c>).
    /// </summary>
    /// <param name="element">The element to add the cabinet to.</param>
    /// <returns>The added cabinet, with its <see cref="DbAsuCabinet.DbId"/> set.</returns>
    public DbAsuCabinet Add(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);

        ProjectTree tree = _tree.Current;

        // The mark is taken from the element's own mask, but the next number is drawn against
        // every cabinet's position in the project, so positions stay unique across elements.
        NumberedMark mark = _marks.Of(tree).Cabinet(element);
        int number = mark.Next(tree.Cabinets.Select(cabinet => cabinet.Position));

        // The sort order is drawn only from the element's own cabinets, so the new cabinet lands
        // at the end of that element's range.
        int sortOrder = SortOrders.Next(tree.CabinetsOf(element.DbId).Select(cabinet => cabinet.SortOrder));

        return _store.Add<DbAsuCabinet>(cabinet =>
        {
            StoredMarks.Assign(cabinet, mark, number);
            cabinet.Element = element;
            cabinet.SortOrder = sortOrder;
        });
    }

    /// <summary>
    /// Puts <paramref name="cabinet"/> into <paramref name="element"/> and moves it to the
    /// end of that element's own range (old <c>ProjectCabinets.changeElement</c>). A no-op
    /// answering <c>false</c> when <paramref name="element"/> is not in the project or
    /// already holds the cabinet.
    /// </summary>
    /// <param name="cabinet">The cabinet to move — a tree object (<see cref="All"/>).</param>
    /// <param name="element">The element to put it in — a tree object.</param>
    /// <returns>Whether the cabinet was moved.</returns>
    public bool Move(DbAsuCabinet cabinet, DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);
        Guard.ThrowIf.Argument.IsNull(element);

        ProjectTree tree = _tree.Current;
        DbAsuSystemElement? target = tree.FindElement(element.DbId);
        // The element is looked up by id in the current tree, so a stale or foreign element object
        // is refused and the cabinet is pointed at the tree's own instance.
        if (ReferenceEquals(target, null) || cabinet.Element?.DbId == target.DbId)
        {
            return false;
        }

        cabinet.Element = target;
        // The sort order is taken before the save, from the target's cabinets as they stood, so
        // the moved cabinet goes to the end of its new element's range.
        cabinet.SortOrder = SortOrders.Next(tree.CabinetsOf(target.DbId).Select(other => other.SortOrder));
        _store.Save(cabinet);
        return true;
    }

    /// <summary>
    /// Renames <paramref name="cabinet"/> to <paramref name="position"/> (old
    /// <c>ProjectCabinets.changePosition</c>). Answers <c>false</c> — changing nothing —
    /// when the name is blank or some other cabinet already has it, ignoring case and
    /// surrounding whitespace.
    /// </summary>
    /// <param name="cabinet">The cabinet to rename — a tree object (<see cref="All"/>).</param>
    /// <param name="position">The new name.</param>
    /// <returns>Whether the cabinet was renamed.</returns>
    public bool SetPosition(DbAsuCabinet cabinet, string position)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // A blank or null name is refused before trimming, so no cabinet ever gets an empty
        // position.
        if (string.IsNullOrWhiteSpace(position))
        {
            return false;
        }

        string trimmed = position.Trim();
        ProjectTree tree = _tree.Current;
        // The cabinet's own row is skipped, so renaming it to its current name in another case or
        // with extra spaces still succeeds.
        if (tree.Cabinets.Any(other => other.DbId != cabinet.DbId && IsSamePosition(other.Position, trimmed)))
        {
            return false;
        }

        // The mask comes from the cabinet's current element, so the stored mark stays consistent
        // with the element it sits in.
        StoredMarks.Name(cabinet, _marks.Of(tree).Cabinet(cabinet.Element), trimmed);
        _store.Save(cabinet);
        return true;
    }

    /// <summary>
    /// Marks or unmarks <paramref name="cabinet"/> in the project masks (old
    /// <c>ProjectCabinets.changeMark</c>), the project's other cabinets standing beside it.
    /// </summary>
    /// <param name="cabinet">The cabinet whose mark changes — a tree object (<see cref="All"/>).</param>
    /// <param name="byMask">The new mark state.</param>
    public void SetMarkedByMask(DbAsuCabinet cabinet, bool byMask)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        ProjectTree tree = _tree.Current;
        // The other cabinets are handed over so the mask change can be weighed against them; the
        // cabinet itself is left out to avoid comparing it with itself.
        StoredMarks.SetByMask(_marks.Of(tree).Stored(cabinet), byMask,
            tree.Cabinets.Where(other => other.DbId != cabinet.DbId));
        _store.Save(cabinet);
    }

    /// <summary>
    /// Includes or excludes <paramref name="cabinet"/>'s contents in the device specification
    /// (old <c>ProjectCabinets.changeSpec</c>): each controller with its installed modules,
    /// each mounted device and each standing signal action of the cabinet's layout, its
    /// direct devices and its motherboard placements. The cabinet itself is keyed by the
    /// same flag.
    /// </summary>
    /// <param name="cabinet">The cabinet whose contents change — a tree object (<see cref="All"/>).</param>
    /// <param name="included">Whether the contents are included.</param>
    public void SetInSpecification(DbAsuCabinet cabinet, bool included)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        ProjectTree tree = _tree.Current;
        // A cabinet missing from the diagram layout has no controllers, mounted devices or actions
        // to flag; its direct rows below are still updated.
        CabinetContents? standing = _layouts.Of(tree).Cabinets
            .FirstOrDefault(candidate => candidate.Cabinet.DbId == cabinet.DbId);
        if (standing is not null)
        {
            NodeDeviceSpecification specification = new(_store, tree);
            foreach (NodeController installation in standing.NodeControllers)
            {
                specification.Set(installation.Node, installation.Unit, included);
                foreach (NodeModule module in installation.Modules)
                {
                    specification.Set(module.Node, module.Unit, included);
                }
            }

            foreach (MountedDevice mounted in standing.Mounted)
            {
                specification.Set(mounted.Node, mounted.Unit, included);
            }

            foreach (HeldAction action in standing.Actions)
            {
                SpecificationFlags.SetInSpecification(_store, action.Row, included);
            }
        }

        // The literal rows stand beside the block read above: the direct rows of the cabinet,
        // and its own motherboard placements (never the cleared, standing nowhere).
        foreach (DbAsuCabinetDevice device in tree.DevicesIn(cabinet.DbId))
        {
            SpecificationFlags.SetInSpecification(_store, device, included);
        }

        foreach (DbAsuCabinetPlacement placement in tree.PlacementsIn(cabinet.DbId)
            .Where(placement => placement.Kind != DbAsuCabinetPlacementKind.Cleared))
        {
            SpecificationFlags.SetInSpecification(_store, placement, included);
        }

        // The cabinet's own flag is set last, after all of its contents.
        SpecificationFlags.SetInSpecification(_store, cabinet, included);
    }

    /// <summary>
    /// The cabinet <paramref name="node"/> stands in, as one of <see cref="All"/> — or
    /// <c>null</c> when it stands in none of them.
    /// </summary>
    /// <param name="node">The node whose cabinet is read.</param>
    /// <returns>The cabinet holding the node, or <c>null</c>.</returns>
    public DbAsuCabinet? Holding(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        DbAsuCabinet? cabinet = node.Cabinet;
        if (cabinet is null)
        {
            return null;
        }

        // The node's cabinet reference is mapped back onto the current tree's object, so callers
        // get the instance listed by All, or null when that cabinet has gone.
        return All().FirstOrDefault(other => other.DbId == cabinet.DbId);
    }

    /// <summary>
    /// Puts <paramref name="node"/> into <paramref name="cabinet"/> — or, with <c>null</c>,
    /// into no cabinet — removing every motherboard placement of the node first. Answers
    /// <c>false</c> when the cabinet is not in the project, the node already stands there,
    /// or the placements could not be removed.
    /// </summary>
    /// <param name="node">The node to place.</param>
    /// <param name="cabinet">The cabinet to put it in — a tree object (<see cref="All"/>) — or <c>null</c>.</param>
    /// <returns>Whether the node was put there.</returns>
    public bool Place(DbAsuNodeInstance node, DbAsuCabinet? cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        ProjectTree tree = _tree.Current;
        DbAsuCabinet? target = cabinet is null ? null : tree.FindCabinet(cabinet.DbId);
        // A non-null cabinet that is not in the tree is refused, and so is a move to where the
        // node already stands; with null, a node already in no cabinet also answers false.
        if ((cabinet is not null && target is null) || node.Cabinet?.DbId == target?.DbId)
        {
            return false;
        }

        // The placements are removed before the node moves; if the cascade fails, the node keeps
        // its old cabinet, so no half-finished move is saved.
        if (!ProjectCascade.Of(_store)
            .Remove(tree.Placements.Where(placement => placement.Node?.DbId == node.DbId))
            .Run())
        {
            return false;
        }

        node.Cabinet = target;
        _store.Save(node);
        return true;
    }

    /// <summary>
    /// Puts the standalone, cabinet-mounted <paramref name="device"/> into
    /// <paramref name="cabinet"/>'s mounting space (old <c>ProjectCabinets.changeHolder</c>) —
    /// or, with <c>null</c>, into no cabinet. Answers <c>false</c> for a device that is not
    /// standalone or not mounted in a cabinet, for a cabinet not in the project, and for the
    /// cabinet the device already stands in.
    ///
    /// <para>
    /// The device's motherboard placements outside the cabinet it ends up standing in — the
    /// given one, or, with <c>null</c>, the one the diagram's layout places its signals in —
    /// are removed first; when they cannot be, the device is not moved.
    /// </para>
    /// </summary>
    /// <param name="device">The device to put.</param>
    /// <param name="cabinet">The cabinet to put it in — a tree object (<see cref="All"/>) — or <c>null</c>.</param>
    /// <returns>Whether the device was put there.</returns>
    public bool Mount(DbAsuNodeInstance device, DbAsuCabinet? cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        ProjectTree tree = _tree.Current;
        DbAsuCabinet? target = cabinet is null ? null : tree.FindCabinet(cabinet.DbId);
        // The cast to DbAsuNodeTemplateUnit relies on a cabinet-mounted own unit being a template
        // unit.
        if (!device.IsStandalone || !UnitInstallation.IsMountedInCabinet(device.OwnUnit)
            || (cabinet is not null && target is null) || device.Cabinet?.DbId == target?.DbId)
        {
            return false;
        }

        // With null as the target, the device's signals can still place it in a cabinet through
        // the layout; its placements in that cabinet are kept.
        DbAsuCabinet? standing = target
            ?? Layout().BySignals(new DeviceKey(device.DbId, ((DbAsuNodeTemplateUnit)device.OwnUnit).UnitId))?.Cabinet;

        // A moved device no longer stands in a motherboard slot of any other cabinet.
        if (!ProjectCascade.Of(_store)
            .Remove(tree.Placements.Where(placement =>
                placement.Node?.DbId == device.DbId && placement.Cabinet?.DbId != standing?.DbId))
            .Run())
        {
            return false;
        }

        device.Cabinet = target;
        _store.Save(device);
        return true;
    }

    /// <summary>
    /// Deletes <paramref name="cabinet"/> with everything the project cascade removes along
    /// with it.
    /// </summary>
    /// <param name="cabinet">The cabinet to delete.</param>
    /// <returns>Whether anything was removed.</returns>
    public bool Delete(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // Whether anything is deleted, and what goes along with the cabinet, is left wholly to the
        // project cascade.
        return ProjectCascade.Of(_store).Remove(cabinet).Run();
    }

    /// <summary>
    /// Both sides are trimmed and compared in the current culture, ignoring case, so " A1" and "a1"
    /// count as the same position.
    /// </summary>
    private static bool IsSamePosition(string position, string other) =>
        string.Equals(position.Trim(), other.Trim(), StringComparison.CurrentCultureIgnoreCase);
}
