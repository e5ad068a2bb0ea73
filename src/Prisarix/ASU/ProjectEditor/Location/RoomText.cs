/*
 * Builds the display text for a room, either a stored room or one read from a drawing. The text is
 * "number name", or a localized template filled with the number when the name is blank.
 */
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Отображение помещения</summary>
public static class RoomText
{
    /// <summary>Возвращает отображение строки помещения</summary>
    /// <param name="room">Помещение</param>
    public static string Of(DbSpatialRoom room)
    {
        ThrowIf.Argument.IsNull(room);
        return Of(room.Number, room.Name);
    }

    /// <summary>Возвращает отображение помещения разбора чертежа</summary>
    /// <param name="room">Помещение разбора</param>
    public static string Of(SourceRoom room)
    {
        ThrowIf.Argument.IsNull(room);
        // Drawing values are trimmed first. For example, number " 101 " and name "Hall " give "101
        // Hall".
        return Of(room.Number.Trim(), room.Name.Trim());
    }

    /// <summary>
    /// For example, ("101", "Hall") gives "101 Hall", while ("101", " ") gives the localized room
    /// template filled with 101.
    /// </summary>
    private static string Of(string number, string name) => string.IsNullOrWhiteSpace(name)
        ? string.Format(AsuProjectEditorLocalizationDictionary.Помещение_0.GetLocalizedString(), number)
        : number + " " + name;
}
