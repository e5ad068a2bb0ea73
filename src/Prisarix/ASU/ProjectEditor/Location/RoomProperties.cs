/*
 * Presents a spatial room as a property set for the editor grid. Getters read the room directly,
 * and every setter sends its change through the project model's room collection instead of writing
 * to the room. The territory is shown as a building title, and a localized level-building entry
 * stands for a room with no territory of its own. The setter maps a chosen title back to a
 * building by comparing titles. The choice list that RoomTerritoryConverter offers comes from
 * TerritoryChoices, so the list and the setter use the same titles.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Свойства помещения</summary>
public sealed class RoomProperties
{
    /// <summary>
    /// The contour area is divided by this factor to get the displayed figure. For example, 12 345
    /// 678 / 1 000 000 = 12.345678, which is then rounded to AreaDigits places as 12.35.
    /// </summary>
    private const double SquareMillimetresPerMetre = 1_000_000.0;
    /// <summary>
    /// This is the number of decimal places passed to Math.Round. Math.Round uses to-even midpoint
    /// rounding by default.
    /// </summary>
    private const int AreaDigits = 2;

    private readonly Core.ProjectModel.AsuProjectModel _model;
    private readonly DbSpatialRoom _room;

    /// <summary>Создает свойства</summary>
    /// <param name="model">Модель проекта</param>
    /// <param name="room">Помещение</param>
    public RoomProperties(Core.ProjectModel.AsuProjectModel model, DbSpatialRoom room)
    {
        ThrowIf.Argument.IsNull(model);
        ThrowIf.Argument.IsNull(room);
        _model = model;
        _room = room;
    }

    /// <summary>Номер</summary>
    [PropertyOrder(0), Property(Text = SpatialDbLocalizationDictionary.Номер)]
    public string Number
    {
        get => _room.Number;
        set
        {
            ThrowIf.Argument.IsNull(value);
            // Null is rejected, but an empty number is passed on to the model.
            _model.Spatial.Rooms.SetNumber(_room, value);
        }
    }

    /// <summary>Название</summary>
    [PropertyOrder(1), Property(Text = AsuProjectEditorLocalizationDictionary.Имя)]
    public string Name
    {
        // A room without a name shows as an empty string, so the grid never receives null.
        get => _room.Name ?? string.Empty;
        set
        {
            ThrowIf.Argument.IsNull(value);
            _model.Spatial.Rooms.SetName(_room, value);
        }
    }

    /// <summary>Высота</summary>
    [PropertyOrder(2), Property(Text = SpatialDbLocalizationDictionary.Высота)]
    public double Height
    {
        get => _room.Height;
        set => _model.Spatial.Rooms.SetHeight(_room, value);
    }

    /// <summary>Территория</summary>
    [PropertyOrder(3), Property(Text = SpatialDbLocalizationDictionary.Территория, TypeConverter = typeof(RoomTerritoryConverter))]
    public string Territory
    {
        get
        {
            DbAsuSystemElement? ownTerritory = _model.Territories.OwnTerritoryOf(_room);
            // A room that has no territory of its own shows the localized level-building text
            // instead of a building title.
            return ownTerritory is null ? LevelBuilding : CabinetNames.ElementTitle(_model, ownTerritory);
        }
        set
        {
            ThrowIf.Argument.IsNull(value);
            // Choosing the level-building entry clears the room's own territory. The value must
            // equal the current localized string exactly.
            if (value == LevelBuilding)
            {
                _model.Spatial.Rooms.SetTerritory(_room, null);
                return;
            }
            // The first building whose title matches ordinally is used, so buildings with the same
            // title resolve to the earliest one. If no title matches, the territory is left
            // unchanged and no error is raised.
            DbAsuSystemElement? building = _model.Territories.Buildings()
                .FirstOrDefault(element => string.Equals(CabinetNames.ElementTitle(_model, element), value, StringComparison.Ordinal));
            if (building is not null)
                _model.Spatial.Rooms.SetTerritory(_room, AsuSpatialKeys.Building(building));
        }
    }

    /// <summary>Площадь в квадратных метрах</summary>
    [PropertyOrder(4), Property(Text = AsuProjectEditorLocalizationDictionary.Площадь, ReadOnly = true)]
    public double Area
    {
        get
        {
            RoomContour? contour = SpatialRooms.ContourOf(_room);
            // A room without a contour reports an area of 0.
            return contour is null ? 0.0 : Math.Round(contour.Area / SquareMillimetresPerMetre, AreaDigits);
        }
    }

    /// <summary>
    /// The list is rebuilt on every read. The level-building entry comes first, then the building
    /// titles in the order Buildings() returns them.
    /// </summary>
    internal ImmutableArray<string> TerritoryChoices => _model.Territories.Buildings()
        .Select(element => CabinetNames.ElementTitle(_model, element))
        .Prepend(LevelBuilding)
        .ToImmutableArray();

    private static string LevelBuilding => AsuProjectEditorLocalizationDictionary.ЗданиеУровня.GetLocalizedString();
}
