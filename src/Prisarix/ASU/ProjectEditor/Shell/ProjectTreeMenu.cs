/*
 * Builds the context menus of the project tree from the selected rows and an
 * IProjectEditorCommands object. One overload serves a selection of several rows and the other
 * serves a single row. Each one asks the commands object for targets (connect, move, copy,
 * territory) and checks the row types, then adds an entry for each test that passes, in a fixed
 * order. Target lists become drop-down submenus whose leaf entries capture the rows and the
 * target. Every leaf action runs through commands.RunFromMenu, and read-only mode yields an empty
 * list before any query is made.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>States the shell's menu of the project tree.</summary>
static class ProjectTreeMenu
{
    /// <summary>Forms the menu of the rows selected together in the project tree.</summary>
    public static List<ContextMenuCommandItem> Of(ImmutableArray<IItem> rows, IProjectEditorCommands commands,
        bool isReadOnly)
    {
        // Only commands is guarded here; rows is used as given.
        Guard.ThrowIf.Argument.IsNull(commands);

        var list = new List<ContextMenuCommandItem>();
        // Returning before any query means a read-only tree never asks the commands object for
        // targets, cable lines or places.
        if (isReadOnly)
            return list;

        // The menu order is the order of these checks. Each test built on the commands object
        // decides for the whole selection at once, and each type-pattern test below needs every
        // row to pass.
        var connectTargets = commands.ConnectTargetsOf(rows);
        if (!connectTargets.IsEmpty)
            list.Add(ConnectEntry(commands, rows, connectTargets));

        // A single row that is not an IDisconnectableRow, or that has CanDisconnect false, hides
        // the entry for the whole selection. Enumerable.All returns true for an empty array, so
        // the pattern checks in this method pass when no rows are given.
        if (rows.All(row => row is IDisconnectableRow { CanDisconnect: true }))
            list.Add(Entry(commands, "_disconnect", AsuDbLocalizationDictionary.ОтключитьУзел,
                AsuImages.Disconnect, commands.Disconnect));

        // The cable lines only decide whether the entry is shown. PickCableEntry receives no rows,
        // so commands.PickCable works out its own subject.
        if (!commands.CableLinesOf(rows).IsEmpty)
            list.Add(PickCableEntry(commands));

        // The places feed the flat "move to" drop-down, while MoveTargetsOf below feeds a separate
        // submenu with the same caption.
        var places = commands.PlacesOf(rows);
        if (!places.IsEmpty)
            list.Add(MoveEntry(commands, rows, places));

        var moveTargets = commands.MoveTargetsOf(rows);
        if (!moveTargets.IsEmpty)
            list.Add(MoveIntoEntry(commands, rows, moveTargets));

        var copyTargets = commands.CopyTargetsOf(rows);
        if (!copyTargets.IsEmpty)
            list.Add(CopyIntoEntry(commands, rows, copyTargets));

        // Place and Unplace are tested independently, so a selection whose rows all have both
        // non-empty ToPlace and non-empty ToUnplace shows both entries.
        if (rows.All(row => row is IPlacedRow { ToPlace.IsEmpty: false }))
            list.Add(PlaceEntry(commands));

        if (rows.All(row => row is IPlacedRow { ToUnplace.IsEmpty: false }))
            list.Add(UnplaceEntry(commands));

        var territoryTargets = commands.TerritoryTargetsOf(rows);
        if (!territoryTargets.IsEmpty)
            list.Add(TerritoryEntry(commands, rows, territoryTargets));

        // The multi-row menu tests CanDeleteWithOthers, while the single-row menu tests CanDelete,
        // so a row can be deletable alone but block deletion of a mixed selection.
        if (rows.All(row => row is IDeletableRow { CanDeleteWithOthers: true }))
            list.Add(Entry(commands, "_delete", AsuProjectEditorLocalizationDictionary.Удалить, AsuImages.Delete,
                commands.DeleteSelected));

        return list;
    }

    /// <summary>Forms the menu for a single row of the project tree.</summary>
    public static List<ContextMenuCommandItem> Of<TRow>(TRow row, IProjectEditorCommands commands, bool isReadOnly)
        where TRow : class, IItem, IProjectRow
    {
        // This overload guards the row as well, because it is both type-tested and wrapped into
        // the selection.
        Guard.ThrowIf.Argument.IsNull(row);
        Guard.ThrowIf.Argument.IsNull(commands);

        if (isReadOnly)
            return new List<ContextMenuCommandItem>();

        // Wrapping the single row in a one-element array lets it use the same commands queries as
        // the multi-row menu, and the built entries capture this array.
        var rows = ImmutableArray.Create<IItem>(row);
        // Every target query runs up front, and every entry in the array below is constructed,
        // even when its visible flag is false. CableLinesOf and RouteOf are also called while the
        // array is being initialized.
        var connectTargets = commands.ConnectTargetsOf(rows);
        var places = commands.PlacesOf(rows);
        var moveTargets = commands.MoveTargetsOf(rows);
        var copyTargets = commands.CopyTargetsOf(rows);
        var territoryTargets = commands.TerritoryTargetsOf(rows);
        // Show on plan needs both a plan object and a level. A placed row that lacks either one
        // gets no entry.
        bool hasPlan = row is IPlacedRow { PlanObject: not null, Level: not null };

        // Each pair holds a visibility flag and its entry, and the array order is the menu order.
        // CanHoldNodes gates both add nodes and add device, and CanHoldControllers gates both add
        // controller and add power supply. The split entries are gated by the opposite element
        // kind: the territorial split needs the functional kind, and the functional split needs
        // the object kind.
        var entries = new (bool visible, ContextMenuCommandItem entry)[]
        {
            (row.CanHold(SystemElementKind.Функциональный),
                Entry(commands, "_splitTerritorially", AsuProjectEditorLocalizationDictionary.РазбитьТерриториально,
                    AsuImages.SplitTerritorially, commands.SplitTerritorially)),

            (row.CanHold(SystemElementKind.Объектный),
                Entry(commands, "_splitFunctionally", AsuProjectEditorLocalizationDictionary.РазбитьФункционально,
                    AsuImages.SplitFunctionally, commands.SplitFunctionally)),

            (row.CanHoldNodes(),
                Entry(commands, "_addNodes", AsuProjectEditorLocalizationDictionary.ДобавитьКомплекс,
                    AsuImages.AddNodes, commands.AddNodes)),

            (row.CanHoldNodes(),
                Entry(commands, "_addDevice", AsuProjectEditorLocalizationDictionary.ДобавитьУстройство,
                    AsuImages.AddDevice, commands.AddDevice)),

            (row is ICabinetHostRow { ElementForCabinet: not null },
                Entry(commands, "_addCabinet", AsuProjectEditorLocalizationDictionary.ДобавитьШкаф,
                    AsuImages.AddCabinet, commands.AddCabinet)),

            (row.CanHoldControllers(),
                Entry(commands, "_addController", AsuProjectEditorLocalizationDictionary.ДобавитьКонтроллер,
                    AsuImages.AddController, commands.AddController)),

            (row.CanHoldModules(),
                Entry(commands, "_addModule", AsuDbLocalizationDictionary.ДобавитьМодуль,
                    AsuImages.AddModule, commands.AddModule)),

            (row.CanHoldControllers(),
                Entry(commands, "_addPowerSupply", AsuProjectEditorLocalizationDictionary.ДобавитьИсточникПитания,
                    AsuImages.AddPowerSupply, commands.AddPowerSupply)),

            (!connectTargets.IsEmpty, ConnectEntry(commands, rows, connectTargets)),

            (row is IDisconnectableRow { CanDisconnect: true },
                Entry(commands, "_disconnect", AsuDbLocalizationDictionary.ОтключитьУзел,
                    AsuImages.Disconnect, commands.Disconnect)),

            (!commands.CableLinesOf(rows).IsEmpty, PickCableEntry(commands)),

            (commands.RouteOf(rows) is not null, ShowRouteEntry(commands)),

            (!places.IsEmpty, MoveEntry(commands, rows, places)),

            (!moveTargets.IsEmpty, MoveIntoEntry(commands, rows, moveTargets)),

            (!copyTargets.IsEmpty, CopyIntoEntry(commands, rows, copyTargets)),

            (row is ICabinetRow { Cabinet: not null } && !commands.ArrangementShown,
                Entry(commands, "_showArrangement", AsuProjectEditorLocalizationDictionary.ОткрытьКомпоновку,
                    AsuImages.Arrangement, commands.ShowArrangement)),

            (row is IBuildingRow { CanAddLevel: true },
                Entry(commands, "_addLevel", AsuProjectEditorLocalizationDictionary.ДобавитьУровень,
                    AsuImages.Level, commands.AddLevel)),

            (row is ILevelRow { LevelForPlans: not null },
                Entry(commands, "_createPlan", AsuProjectEditorLocalizationDictionary.ДобавитьНовыйПлан,
                    AsuImages.NewPlan, commands.CreatePlan)),

            (row is ILevelRow { LevelForPlans: not null },
                Entry(commands, "_attachPlan", AsuProjectEditorLocalizationDictionary.ДобавитьСуществующийПлан,
                    AsuImages.AttachPlan, commands.AttachPlan)),

            (row is IPlanSheetRow { PlanSheet: not null },
                Entry(commands, "_openPlan", AsuProjectEditorLocalizationDictionary.ОткрытьПлан,
                    AsuImages.Plan, commands.OpenPlan)),

            (row is IPlanSheetRow { PlanSheet: not null },
                Entry(commands, "_unbindPlan", AsuProjectEditorLocalizationDictionary.ОтвязатьОтУровня,
                    AsuImages.Disconnect, commands.UnbindPlan)),

            (row is ILevelRow { LevelForRooms: not null },
                Entry(commands, "_addRoom", AsuProjectEditorLocalizationDictionary.ДобавитьПомещение,
                    AsuImages.Room, commands.AddRoom)),

            (row is IBuildingRow { CanImportRooms: true },
                Entry(commands, "_importRooms", AsuProjectEditorLocalizationDictionary.ДобавитьПомещенияИзIfc,
                    AsuImages.Room, commands.ImportRooms)),

            (row is IPlacedRow { ToPlace.IsEmpty: false }, PlaceEntry(commands)),

            (hasPlan, Entry(commands, "_showOnPlan", AsuProjectEditorLocalizationDictionary.ПоказатьНаПлане,
                AsuImages.ShowOnPlan, commands.ShowOnPlan)),

            (row is IPlacedRow { ToUnplace.IsEmpty: false }, UnplaceEntry(commands)),

            (!territoryTargets.IsEmpty, TerritoryEntry(commands, rows, territoryTargets)),

            (row is IDeletableRow { CanDelete: true },
                Entry(commands, "_delete", AsuProjectEditorLocalizationDictionary.Удалить, AsuImages.Delete,
                    commands.DeleteSelected))
        };

        // Where keeps the array order, so the hidden entries drop out and the rest keep their
        // relative positions.
        return entries.Where(entry => entry.visible).Select(entry => entry.entry).ToList();
    }

    /// <summary>The menu entry for placing the element – on the plan by points or inside a room.</summary>
    static ContextMenuCommandItem PlaceEntry(IProjectEditorCommands commands)
    {
        // The two children share the parent's visibility test, so a row that can be placed always
        // gets both placing by points and placing in a room.
        var e = DropDown("_placeOnPlan", AsuProjectEditorLocalizationDictionary.РазместитьНаПлане,
            AsuImages.PlaceOnPlan);
        e.CommandItems.Add(Entry(commands, "_placeByPoints", AsuProjectEditorLocalizationDictionary.ПоТочкам,
            AsuImages.PlaceOnPlan, commands.PlaceOnPlan));
        e.CommandItems.Add(Entry(commands, "_placeInRoom", AsuProjectEditorLocalizationDictionary.ВПомещении,
            AsuImages.Room, commands.PlaceInRoom));
        return e;
    }

    /// <summary>
    /// This entry is built without an image, unlike the entries made through Entry.
    /// </summary>
    static ContextMenuCommandItem PickCableEntry(IProjectEditorCommands commands)
    {
        return new ContextMenuCommandItem("_pickCable",
            AsuProjectEditorLocalizationDictionary.ВыбратьКабельИзБазы, _ => commands.RunFromMenu(commands.PickCable));
    }

    /// <summary>
    /// Shown only when RouteOf returns non-null; the route itself is not passed, so ShowRoute is
    /// called with no arguments.
    /// </summary>
    static ContextMenuCommandItem ShowRouteEntry(IProjectEditorCommands commands)
    {
        return new ContextMenuCommandItem("_showRoute",
            AsuProjectEditorLocalizationDictionary.ПоказатьПутьНаПлане,
            _ => commands.RunFromMenu(commands.ShowRoute));
    }

    /// <summary>
    /// The same builder serves both menus, so the multi-row and single-row unplace entries are
    /// identical.
    /// </summary>
    static ContextMenuCommandItem UnplaceEntry(IProjectEditorCommands commands)
    {
        return Entry(commands, "_unplace",
            AsuProjectEditorLocalizationDictionary.УбратьСПлана, AsuImages.UnplaceFromPlan,
            commands.Unplace);
    }

    /// <summary>The drop-down – each free target of a cabinet, inside a drop-down of the cabinet.</summary>
    static ContextMenuCommandItem ConnectEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ImmutableArray<ConnectTarget> targets)
    {
        // The outer drop-down holds one nested drop-down for each distinct cabinet and image pair.
        var entry = DropDown("_connectTo", AsuProjectEditorLocalizationDictionary.ПодключитьК,
            AsuImages.Connect);

        // GroupBy keeps the first-appearance order of the keys and the source order inside each
        // group. For targets A(cab1,img1), B(cab2,img2), C(cab1,img1), it yields cab1 holding [A,
        // C] and then cab2 holding [B]. The same cabinet name with two different images forms two
        // submenus with the same caption.
        foreach (var byCabinet in targets.GroupBy(target => (target.Cabinet, target.CabinetImage)))
        {
            // Every cabinet drop-down gets the same name "_connectToCabinet", and only its caption
            // and image tell them apart.
            var cabinet = DropDown("_connectToCabinet", Verbatim(byCabinet.Key.Cabinet), byCabinet.Key.CabinetImage);
            cabinet.CommandItems.AddRange(byCabinet.Select(target => TargetEntry(commands, rows, target)));
            entry.CommandItems.Add(cabinet);
        }

        return entry;
    }

    static ContextMenuCommandItem TargetEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ConnectTarget target)
    {
        // The lambda captures the rows and the target as they were when the menu was built, and
        // ConnectTo receives both when the entry is chosen.
        var entry = new ContextMenuCommandItem("_connectToTarget", Verbatim(target.Text),
            _ => commands.RunFromMenu(() => commands.ConnectTo(rows, target)));

        // The image is set only when the target has one, so an imageless target keeps whatever the
        // two-argument constructor leaves.
        if (target.Image is { } image)
            entry.Image = image;

        return entry;
    }

    static ContextMenuCommandItem MoveEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ImmutableArray<ControllerPlace> places)
    {
        var entry = DropDown("_moveTo", AsuProjectEditorLocalizationDictionary.ПереместитьВ,
            AsuImages.Cabinet);

        // Each place becomes one leaf with its own title and image, and choosing it calls MoveTo
        // with the captured rows and that place.
        entry.CommandItems.AddRange(places.Select(place => new ContextMenuCommandItem("_moveToPlace",
            Verbatim(place.Title), place.Image,
            _ => commands.RunFromMenu(() => commands.MoveTo(rows, place)))));

        return entry;
    }

    /// <summary>The submenu for moving the selected rows into an element.</summary>
    static ContextMenuCommandItem MoveIntoEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ImmutableArray<BranchTarget> targets)
    {
        // The closure binds the rows, so BranchEntry only has to supply the chosen target.
        return BranchEntry(commands, "_moveToElement", AsuProjectEditorLocalizationDictionary.ПереместитьВ,
            targets, target => commands.MoveInto(rows, target));
    }

    static ContextMenuCommandItem CopyIntoEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ImmutableArray<BranchTarget> targets)
    {
        return BranchEntry(commands, "_copyToElement", AsuProjectEditorLocalizationDictionary.КопироватьВ,
            targets, target => commands.CopyInto(rows, target));
    }

    /// <summary>
    /// Shared by move-into and copy-into, which differ only in name, caption and the action they
    /// pass.
    /// </summary>
    static ContextMenuCommandItem BranchEntry(IProjectEditorCommands commands, string name, Enum text,
        ImmutableArray<BranchTarget> targets, Action<BranchTarget> command)
    {
        // Unlike DropDown, this parent gets no image.
        var entry = new ContextMenuCommandItem(name, text) { CommandType = ContextMenuCommandItemType.Hat };

        // Child names add "Target" to the parent name, so "_moveToElement" gives
        // "_moveToElementTarget". Target titles pass through Verbatim so that underscores show as
        // written.
        entry.CommandItems.AddRange(targets.Select(target => new ContextMenuCommandItem(name + "Target",
            Verbatim(target.Title), target.Image,
            _ => commands.RunFromMenu(() => command(target)))));

        return entry;
    }

    /// <summary>The submenu for relocating the territorial elements into an object.</summary>
    static ContextMenuCommandItem TerritoryEntry(IProjectEditorCommands commands, ImmutableArray<IItem> rows,
        ImmutableArray<TerritoryTarget> targets)
    {
        // Built like BranchEntry, but with fixed names and with MoveToTerritory called directly.
        var entry = new ContextMenuCommandItem("_moveToTerritory",
            AsuProjectEditorLocalizationDictionary.ПереместитьВ) { CommandType = ContextMenuCommandItemType.Hat };

        entry.CommandItems.AddRange(targets.Select(target => new ContextMenuCommandItem("_moveToTerritoryTarget",
            Verbatim(target.Title), target.Image,
            _ => commands.RunFromMenu(() => commands.MoveToTerritory(rows, target)))));

        return entry;
    }

    /// <summary>The name of the entry as text, a single "_" cuts the entry off.</summary>
    static string Verbatim(string name) => name.Replace("_", "__", StringComparison.Ordinal);

    /// <summary>
    /// Every image-bearing submenu parent in this class is made here with the Hat command type.
    /// </summary>
    static ContextMenuCommandItem DropDown(string name, object text, AsuImages image)
        => new(name, text, image) { CommandType = ContextMenuCommandItemType.Hat };

    /// <summary>
    /// Every leaf command goes through commands.RunFromMenu instead of being invoked directly, and
    /// the click argument of the constructor's action is ignored.
    /// </summary>
    static ContextMenuCommandItem Entry(IProjectEditorCommands commands, string name, Enum text,
        AsuImages image, Action command)
        => new(name, text, image, _ => commands.RunFromMenu(command));
}
