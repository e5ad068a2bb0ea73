/*
 * Sums the reserve-inclusive lengths of the given cables per cable type and turns each sum into a
 * localized text line. Cables without a computed length are counted instead of summed, and their
 * count becomes one extra line at the end. When no routes are given, every cable falls into that
 * count. Types appear in the order in which they are first met.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;

using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>Итоги по выбранным кабелям: длины с запасом, сложенные по типам кабелей, — строки под таблицей.</summary>
internal static class CableTotals
{
    /// <summary>Строки итогов — по каждому типу его длина и сколько кабелей среди выбранных без длины.</summary>
    public static ImmutableArray<string> Of(ImmutableArray<CableOfLine> cables, Core.ProjectModel.Cables.CableRoutes? routes)
    {
        // A list searched one entry at a time keeps the first-seen order of types. A null key
        // gathers every cable with no type chosen into one entry.
        List<(Core.ProjectModel.Store.ProjectRowKey? Type, string Name, double Metres)> types = new();
        int counted = 0;
        foreach (CableOfLine cable in cables)
        {
            // A null routes object and a span without a length both end up here.
            if (routes?.LengthOf(cable.Span.Key) is not { } length)
            {
                counted++;
                continue;
            }
            Data.IDbObject? type = cable.Line.Cable;
            // The key pairs the runtime type with the database id. The cast throws if the type
            // object does not provide a database id.
            Core.ProjectModel.Store.ProjectRowKey? key = type == null?null: new Core.ProjectModel.Store.ProjectRowKey(type.GetType(), ((Data.IDbIdProvider)type).DbId);
            int at = types.FindIndex(each => each.Type == key);
            if (at < 0)
            {
                types.Add((key, type?.DbName ?? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ТипНеВыбран), length.WithReserveMetres));
            }
            else
            {
                // For example, two cables of one type with 10.5 and 4.5 metres including reserve
                // become one entry of 15 metres. The name from the first cable is kept.
                types[at] = (key, types[at].Name, types[at].Metres + length.WithReserveMetres);
            }
        }
        // CableMetres.ToOrder is applied to each finished sum, not to each cable.
        IEnumerable<string> lines = types.Select(each => Format(AsuProjectEditorLocalizationDictionary.Тип_0_Метров_1_, each.Name, Core.ProjectModel.Cables.CableMetres.ToOrder(each.Metres)));
        // The line for cables without a length is added only when at least one such cable was met.
        // Empty input gives an empty array.
        return (counted > 0? lines.Append(Format(AsuProjectEditorLocalizationDictionary.БезДлины_0_, counted)): lines).ToImmutableArray();
    }

    /// <summary>Строка с подставленными значениями.</summary>
    private static string Format(AsuProjectEditorLocalizationDictionary text, params object[] values)
    {
        return string.Format(CultureInfo.CurrentCulture, LocalizationManagerExtension.GetLocalizedString(text), values);
    }
}
