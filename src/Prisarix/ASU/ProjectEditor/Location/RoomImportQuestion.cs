using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Import;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Вопрос о выборке помещений из файла IFC.
/// </summary>
public sealed class RoomImportQuestion : INotifyPropertyChanged
{
    private readonly ImmutableArray<DbSpatialLevel> _levels;

    #region Поля данных

    private BuildingOption _building;

    private ImmutableArray<StoreyRow> _storeys;
    #endregion

    private RoomImportQuestion(
        SourceBuilding source,
        ImmutableArray<DbSpatialLevel> levels,
        ImmutableArray<BuildingOption> buildings,
        BuildingOption building)
    {
        this.Source = source;
        _levels = levels;
        this.Buildings = buildings;
        _building = building;
        // Storey rows are built here from the chosen building, so Storeys and CanLoad are valid
        // before any change event.
        _storeys = this.RowsIn(building);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Разобранный файл.
    /// </summary>
    public SourceBuilding Source { get; }

    /// <summary>
    /// Здания проекта и пункт «нет здания».
    /// </summary>
    public ImmutableArray<BuildingOption> Buildings { get; }

    /// <summary>
    /// Выбранное здание; этажи переключаются с ним.
    /// </summary>
    public BuildingOption Building
    {
        get => _building;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // Reselecting the same building keeps the current rows and their ticks instead of
            // rebuilding them.
            if (value == _building)
            {
                return;
            }
            _building = value;
            // Rows are rebuilt for the new building, so ticks and targets set for the previous
            // building are lost.
            _storeys = this.RowsIn(value);
            this.Raise(nameof(this.Building));
            this.Raise(nameof(this.Storeys));
            // CanLoad is raised too, because the new rows start with their own load state.
            this.Raise(nameof(this.CanLoad));
        }
    }

    /// <summary>
    /// Этажи выбранного здания — они и есть назначение.
    /// </summary>
    public ImmutableArray<StoreyRow> Storeys => _storeys;

    /// <summary>
    /// Отмечен ли хотя бы один этаж к загрузке.
    /// </summary>
    public bool CanLoad => _storeys.Any(row => row.Target.Loads);
    /// <summary>
    /// Вопрос по разобранному файлу.
    /// </summary>
    /// <param name="model">Проектная модель.</param>
    /// <param name="source">Разобранный файл.</param>
    /// <param name="building">Здание, выбранное по умолчанию; при его отсутствии — первое здание или «нет здания».</param>
    public static RoomImportQuestion Of(
        AsuProjectModel model, SourceBuilding source, RowRef? building)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(source);
        // The "no building" option goes first, with a default key, so index 0 always exists even
        // when the project has no buildings.
        var buildings = model.Territories.Buildings()
          .Select(element => new BuildingOption(
            AsuSpatialKeys.Building(element),
            CabinetNames.ElementTitle(model, element)))
          .Prepend(new BuildingOption(
            default,
            AsuProjectEditorLocalizationDictionary.НетЗдания.GetLocalizedString()))
          .ToImmutableArray();
        // A requested building that is not in the project falls back to "no building", not to the
        // first real building.
        var chosen = buildings.FirstOrDefault(
          option => option.Building == building) ?? buildings[0];
        // Levels are passed in project order, so each row lists its target levels in that order.
        return new RoomImportQuestion(source, model.Spatial.Levels.InOrder, buildings, chosen);
    }

    /// <summary>
    /// Выбранные этажи с этажами проекта, куда они загружаются.
    /// </summary>
    public ImmutableArray<StoreyLoad> Loads() => this.Storeys
      .Where(row => row.Target.Loads)
      .Select(row => new StoreyLoad(row.Storey, row.Target.Level))
      .ToImmutableArray();

    /// <summary>
    /// Этажи, куда можно загружать, и строки выборки по ним: этажи выбранного здания.
    /// </summary>
    private ImmutableArray<StoreyRow> RowsIn(BuildingOption building)
    {
        // Only levels of the selected building can be targets; for "no building" these are the
        // levels whose building equals the default key.
        ImmutableArray<DbSpatialLevel> levels = _levels
          .Where(level => RowRef.BuildingOf(level) == building.Building)
          .ToImmutableArray();
        ImmutableArray<StoreyRow> storeys = this.Source.Storeys
          .Select(storey => new StoreyRow(storey, levels))
          .ToImmutableArray();
        foreach (StoreyRow row in storeys)
        {
            // Each row's change re-raises CanLoad so the load button follows the ticks. Handlers
            // on rows that are replaced stay attached, but those rows are no longer part of
            // Storeys.
            row.PropertyChanged += (_, _) => this.Raise(nameof(this.CanLoad));
        }
        return storeys;
    }

    private void Raise(string property) =>
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
}
