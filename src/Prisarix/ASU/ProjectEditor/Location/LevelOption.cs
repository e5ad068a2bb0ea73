/*
 * Pairs an existing level with the text shown for it when choosing a level; both are required and
 * stay fixed after construction.
 */
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Существующий подуровень, куда можно привязать план.</summary>
public sealed class LevelOption
{
    public LevelOption(DbSpatialLevel level, string text)
    {
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        Level = level;
        Text = text;
    }

    public DbSpatialLevel Level { get; }

    public string Text { get; }
}
