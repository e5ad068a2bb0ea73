using System;
using System.Collections.Generic;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Лист плана этажа.
/// </summary>
public sealed class PlanTreeItem : Item, IProjectRow, IPlanSheetRow
{
    private readonly CommandMenu _menu;

    /// <summary>
    /// Создаёт лист плана.
    /// </summary>
    /// <param name="sheet">Лист плана.</param>
    /// <param name="parentKey">Ключ здания.</param>
    /// <param name="services">Услуги строки.</param>
    public PlanTreeItem(PlanSheet sheet, TreeRowKey parentKey, RowServices services)
    {
        // The parent key may be null, so only the sheet and services are checked.
        Guard.ThrowIf.Argument.IsNull(sheet);
        Guard.ThrowIf.Argument.IsNull(services);
        this.PlanSheet = sheet;
        this.ParentKey = parentKey;
        // Only the menu is kept from the services; the rest is not needed by the row.
        _menu = services.Menu;
    }

    /// <summary>
    /// Лист плана.
    /// </summary>
    public PlanSheet PlanSheet { get; }

    /// <inheritdoc/>
    public override string Text => this.PlanSheet.Name;

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => new List<Enum>() { LocationImages.Plan };

    /// <inheritdoc/>
    public TreeRowKey Key => LocationRowKeys.Of(this.PlanSheet.Plan);

    /// <inheritdoc/>
    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Этаж плана.
    /// </summary>
    public DbSpatialLevel Level => this.PlanSheet.Plan.Level;

    /// <summary>
    /// Создаёт свойства листа плана.
    /// </summary>
    public object CreateProperties() => new PlanProperties(this.PlanSheet);

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);
}
