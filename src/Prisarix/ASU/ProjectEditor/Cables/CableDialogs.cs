/*
 * Lets the user pick an electric cable record from the data source through the inherited record
 * picker, passing on an optional current record; the result may be null.
 */
using System;
using System.Windows;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.ProjectEditor.Cables;

/// <summary>Диалог выбора кабеля из базы.</summary>
internal sealed class CableDialogs : EditorDialogs, ICableDialogs
{
    /// <summary>
    /// Both arguments go unchanged to the shared editor dialog base.
    /// </summary>
    public CableDialogs(Func<Window?> owner, IDataSource dataSource)
        : base(owner, dataSource)
    {
    }

    /// <inheritdoc />
    public DbWires.ElWire? PickCable(IDbObject? current = null) => PickRecord<DbWires.ElWire>(current);
}
