/*
 * Supplies the display name for a gutter canal's load graph, falling back to shared localized text
 * when the object is not a gutter or its graph has too few points.
 */
using Prisarix.Platform.Localization;
using Prisarix.Studio.GraphEditor;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;

public sealed class DbGutterCanalGraphLoadingNameProvider : IGraphNameProvider
{
    private string GetGutterGraphName(DbScsGutterCanal? gutter)
    {
        // A graph with fewer than two children, or a non-gutter object that the `as` cast turns
        // into null, gets the localized PlatformLocalizationDictionary.Общие text; a graph with
        // two or more gets its own Name, or an empty string if that is null.
        if (gutter is null || gutter.MaxLoadingFunc.Children.Count < 2)
        {
            return LocalizationManager.Localize(PlatformLocalizationDictionary.Общие);
        }

        return gutter.MaxLoadingFunc.Name ?? string.Empty;
    }

    public string GetGraphName(object editedObject) => GetGutterGraphName(editedObject as DbScsGutterCanal);
}
