/*
 * Property-grid view of one spatial level: name, elevation, height and building. Getters read the
 * level object directly, while every setter routes the change through the model's level service.
 * The building is shown and chosen by element title. LevelBuildingConverter fills the dropdown
 * from BuildingChoices, and the localized no-building text is placed first.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Свойства подуровня: имя, отметка, высота и здание.
/// </summary>
public sealed class LevelProperties
{
    readonly AsuProjectModel _model;
    readonly DbSpatialLevel _level;

    public LevelProperties(AsuProjectModel model, DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        _model = model;
        _level = level;
    }

    [PropertyOrder(0)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Имя)]
    public string Name
    {
        get => _level.Name;
        set
        {
            // Null is rejected, but an empty or blank name goes to Rename unchanged.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _model.Spatial.Levels.Rename(_level, value);
        }
    }

    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Отметка)]
    public double Elevation
    {
        get => _level.Elevation;
        set => _model.Spatial.Levels.SetElevation(_level, value);
    }

    [PropertyOrder(2)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.ВысотаУровня)]
    public double Height
    {
        get => _level.Height;
        set => _model.Spatial.Levels.SetHeight(_level, value);
    }

    /// <summary>
    /// Looked up on every access. It acts as the sentinel both in the choice list and in the
    /// setter, so both always compare against the current localized text.
    /// </summary>
    private static string NoBuilding =>
        AsuProjectEditorLocalizationDictionary.НетЗдания.GetLocalizedString();

    [PropertyOrder(3)]
    [Property(
        Text = SpatialDbLocalizationDictionary.Building,
        TypeConverter = typeof(LevelBuildingConverter))]
    public string Building
    {
        // BuildingOf returns null when the level has no binding or its building is not among the
        // system elements; both cases display the no-building text.
        get => LevelBuildings.BuildingOf(_model, _level) is { } building
            ? CabinetNames.ElementTitle(_model, building)
            : NoBuilding;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // Choosing the sentinel clears the level's building binding.
            if (value == NoBuilding)
            {
                _model.Spatial.Levels.SetBuilding(_level, null);
                return;
            }
            // Titles are compared ordinally. If two buildings share a title, the first one in the
            // sequence wins. A value matching no title leaves the binding untouched.
            var chosen = _model.Territories.Buildings()
                .FirstOrDefault(element => string.Equals(CabinetNames.ElementTitle(_model, element), value, StringComparison.Ordinal));
            if (chosen is not null)
            {
                _model.Spatial.Levels.SetBuilding(_level, AsuSpatialKeys.Building(chosen));
            }
        }
    }

    /// <summary>
    /// Варианты для списка здания: «нет здания» и заголовки всех зданий модели.
    /// </summary>
    internal ImmutableArray<string> BuildingChoices =>
        _model.Territories.Buildings()
            .Select(element => CabinetNames.ElementTitle(_model, element))
            .Prepend(NoBuilding)
            .ToImmutableArray();
}
