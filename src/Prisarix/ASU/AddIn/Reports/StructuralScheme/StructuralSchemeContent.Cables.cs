using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

public sealed partial class StructuralSchemeContent
{
    /// <summary>
    /// Марка кабеля линии; пусто, когда у линии нет кабеля или его имя пустое.
    /// </summary>
    private string CableOf(CableLineKey line) =>
        _cables.TryGetValue(line, out var mark) ? mark : string.Empty;
}
