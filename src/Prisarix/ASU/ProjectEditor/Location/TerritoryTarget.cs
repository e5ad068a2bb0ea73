/*
 * Holds a territory option with a title and an icon chosen by the element's kind. A null territory
 * gives no icon.
 */
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Вариант выбора территории</summary>
public sealed class TerritoryTarget
{
    internal TerritoryTarget(DbAsuSystemElement? territory, string title)
    {
        // The title is required, but the territory itself may be null.
        ThrowIf.Argument.IsNull(title);
        Territory = territory;
        Title = title;
    }

    /// <summary>Территория</summary>
    public DbAsuSystemElement? Territory { get; }

    /// <summary>Отображение варианта</summary>
    public string Title { get; }

    /// <summary>Значок территории</summary>
    public SystemImages? Image => Territory is null ? null : SystemElementKindImages.Image(Territory.Kind);
}
