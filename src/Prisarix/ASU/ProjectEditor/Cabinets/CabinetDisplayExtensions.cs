using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     Presentation helpers over the cabinet contents.
/// </summary>
public static class CabinetDisplayExtensions
{
    /// <summary>
    ///     Lists the cabinet's devices as one line of the properties grid, with
    ///     repeated devices grouped: `BMK160 ×2, OPS1401`.
    /// </summary>
    /// <param name="contents">The cabinet contents.</param>
    public static string ControllersSummary(this CabinetContents contents)
    {
        Guard.ThrowIf.Argument.IsNull(contents);

        string notFound = AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();

        // Names are trimmed, so the same device with trailing spaces is still grouped as one. A
        // missing catalog device counts under the localized not-found text, so several missing
        // ones group as "not found ×n".
        IEnumerable<string> names = contents.NodeControllers
            .Select(controller => controller.Device?.DbName.Trim() ?? notFound)
            .Concat(contents.ProjectControllers
                .Select(controller => controller.Row.CatalogDevice?.DbName.Trim() ?? notFound));

        // GroupBy keeps the order in which each name first appears, and comparison is ordinal and
        // case-sensitive. For example, BMK160, OPS1401, BMK160 gives "BMK160 ×2, OPS1401". An
        // empty cabinet gives an empty string.
        return string.Join(", ", names
            .GroupBy(name => name)
            .Select(same => same.Count() == 1
                ? same.Key
                : $"{same.Key} ×{same.Count()}"));
    }
}
