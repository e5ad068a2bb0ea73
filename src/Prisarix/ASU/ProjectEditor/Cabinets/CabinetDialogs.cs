using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF;
using DbOpsController = Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     The editor dialogs a cabinet's properties offer, plus the pickers of its
///     controllers, its modules and its reserve power supplies.
/// </summary>
internal sealed class CabinetDialogs : EditorDialogs, ICabinetDialogs
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="CabinetDialogs"/> class.
    /// </summary>
    /// <param name="owner">The owner of the dialogs.</param>
    /// <param name="dataSource">The source the catalog orders its devices from.</param>
    public CabinetDialogs(Func<Window> owner, IDataSource dataSource) : base(owner, dataSource)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsNull(dataSource);
    }

    /// <summary>
    ///     Opens the catalog picker, limited to controllers.
    /// </summary>
    public DbOpsController? PickController()
    {
        return PickRecord<DbOpsController>();
    }

    /// <summary>
    ///     Opens the catalog picker over the modules <paramref name="fits"/>
    ///     accepts, so a module only goes where it fits.
    /// </summary>
    public DbOpsDevice? PickModule(
        ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew)
    {
        Guard.ThrowIf.Argument.IsNull(fits);
        Guard.ThrowIf.Argument.IsNull(prepareNew);
        // The tables set which catalog tables are searched, and fits filters within them. The
        // prepareNew callback is handed through for records the picker creates.
        return ModulePicker.PickModule(DataSource, tables, fits, prepareNew);
    }

    /// <summary>
    ///     Opens the catalog picker, limited to reserve power supplies.
    /// </summary>
    public DbOpsReservePowerSupply? PickPowerSupply() => PickRecord<DbOpsReservePowerSupply>();

    /// <summary>
    ///     Opens the catalog picker over the devices an enclosure of a cabinet is
    ///     drawn from.
    /// </summary>
    public IDbObject? PickEnclosure(IDbObject? current)
    {
        // Both shell kinds are offered, and they match the types the Enclosure setter accepts. The
        // current enclosure is passed in so the picker can start from it.
        return PickRecord([typeof(DbOpsShell), typeof(Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShellDistr)], current);
    }

    /// <summary>
    ///     Pops a menu up at the mouse pointer.
    /// </summary>
    /// <param name="items">The menu commands.</param>
    public void ShowMenu(ImmutableArray<ContextMenuCommandItem> items)
    {
        // The menu opens at the pointer over the owner window, not at any control.
        ContextMenu menu = new() { PlacementTarget = Owner, Placement = PlacementMode.MousePoint };

        foreach (ContextMenuCommandItem item in items)
        {
            // Wrapping happens before the menu item is built, so the item is built from the
            // guarded delegate. Note that the item objects themselves are changed in place.
            RunGuarded(item);

            Control? menuItem = MenuConverter.CreateMenuItem(item);

            // Items for which the converter builds no control are left out of the menu.
            if (menuItem is not null) menu.Items.Add(menuItem);
        }

        menu.IsOpen = true;
    }

    /// <summary>
    ///     Wraps every point of the item, and of the submenu under it, in a guard,
    ///     so an opened menu cannot crash the editor when a command runs.
    /// </summary>
    private static void RunGuarded(ContextMenuCommandItem item)
    {
        MenuItemClickDelegate? click = item.ClickDelegate;

        if (click is not null)
        {
            // The original delegate is captured in a local first. Wrapping item.ClickDelegate
            // directly would make the lambda call itself.
            item.ClickDelegate = args => GuardedAction.Run(() => click(args));
        }

        // This recurses through every submenu level, so nested commands are guarded too.
        item.CommandItems.ForEach(RunGuarded);
    }
}
