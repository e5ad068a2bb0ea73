/*
 * Turns a room import result into message text. The text has a heading line and a blank line, then
 * one line listing skipped rooms and one listing removed rooms, each added only when its list is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial.Import;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Итог выборки помещений: что загружено, что пропущено за отсутствием контура,
/// от чего отказаться пришлось из-за прорисовки в плане. Пусто, когда сказать нечего.
/// </summary>
internal static class RoomImportReport
{
    public static string? Of(RoomImportResult result)
    {
        Guard.ThrowIf.Argument.IsNull(result);
        // With nothing skipped and nothing removed this returns null rather than text, so a clean
        // load is not reported at all.
        if (result.Skipped.IsEmpty
          && result.Removed.IsEmpty)
        {
            return null;
        }
        var lines = new List<string>()
        {
            AsuProjectEditorLocalizationDictionary.ПомещенияИзIfcЗагружены.GetLocalizedString(),
            string.Empty,
        };
        if (!result.Skipped.IsEmpty)
        {
            // RoomText names each room, and NameList joins the names into the single placeholder
            // of the localized format.
            lines.Add(string.Format(
              AsuProjectEditorLocalizationDictionary.БезКонтураНеЗагружены_0.GetLocalizedString(),
              NameList.Of(result.Skipped.Select(room => RoomText.Of(room)).ToImmutableArray())));
        }
        if (!result.Removed.IsEmpty)
        {
            lines.Add(string.Format(
              AsuProjectEditorLocalizationDictionary.НетВФайлеУдалены_0.GetLocalizedString(),
              NameList.Of(result.Removed.Select(room => RoomText.Of(room)).ToImmutableArray())));
        }
        // The empty second entry becomes the blank line between the heading and the room lists
        // once joined with Environment.NewLine.
        return string.Join(Environment.NewLine, lines);
    }
}
