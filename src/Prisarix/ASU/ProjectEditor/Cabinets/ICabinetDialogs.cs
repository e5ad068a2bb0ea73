/*
 * Declares the cabinet editor's dialogs on top of the shared editor dialogs. It covers picking a
 * controller, a module, a reserve power supply or an enclosure, and showing a context menu built
 * from an immutable list of command items.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

public interface ICabinetDialogs : IEditorDialogs
{
    DbOpsController PickController();

    DbOpsDevice PickModule(ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew);

    DbOpsReservePowerSupply PickPowerSupply();

    IDbObject PickEnclosure(IDbObject current);

    void ShowMenu(ImmutableArray<ContextMenuCommandItem> items);
}
