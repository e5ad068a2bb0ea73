using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

public sealed partial class DrawnScheme
{
    /// <summary>
    /// Куда перенесено обозначение с ключом <paramref name="key"/>; <see langword="null"/>, если оно не нарисовано
    /// или стоит на своём месте.
    /// </summary>
    private Point3d? MovedToOf(string key) =>
        _symbols.TryGetValue(key, out var symbol) && symbol.Moved ? symbol.Center : null;
}
