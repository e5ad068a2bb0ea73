using System;
using System.Windows;
using Guard;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Диалоги компоновки: выбор вспомогательного модуля из справочника.
/// </summary>
internal sealed class ArrangementDialogs : EditorDialogs, IArrangementDialogs
{
    public ArrangementDialogs(Func<Window?> owner, IDataSource dataSource)
        : base(owner, dataSource)
    {
        ThrowIf.Argument.IsNull(owner);
        ThrowIf.Argument.IsNull(dataSource);
    }

    /// <summary>Исполнение модуля из справочника; либо ничего, если его не выбирали.</summary>
    public IDbObject PickStrip(StripAccessory kind, IDbObject? current = null)
    {
        ThrowIf.Argument.IsNull(kind);
        // The catalog tables, the fit filter and the preparation step all come from the strip
        // kind; current is passed through so the picker can start from the strip already chosen.
        return CatalogPicker.Pick(DataSource, kind.Tables, kind.Fits, kind.Prepare, current);
    }
}
