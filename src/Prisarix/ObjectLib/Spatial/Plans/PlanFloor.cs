using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Étage d'un plan : bâtiment, numéro, nom, cote, hauteur et hauteur d'étage du
/// niveau du plan.
/// </summary>
public sealed record PlanFloor(
    LevelBuilding Building,
    int Number,
    string Name,
    double Elevation,
    double Height,
    double StoreyHeight)
{
    /// <summary>Bâtiment non rattaché. </summary>
    public static LevelBuilding NoBuilding { get; } = new(0, string.Empty, string.Empty);

    /// <summary>Titre affiché (section + nom, ou nom seul).</summary>
    public string Title => Building.Section.Length > 0
        ? Name.Length > 0 ? $"{Building.Section}, {Name}" : Building.Section
        : Name;

    /// <summary>
    /// Étage du plan, <c>null</c> si le plan n'a pas de niveau.
    /// </summary>
    public static PlanFloor? Of(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plan);

        PlanFloor? result = null;

        DbSpatialLevel? level = plan.Level;

        if (level is not null)
        {
            // A level without a building reference, or whose reference is not found, falls back to
            // NoBuilding, so Building is never null.
            LevelBuilding building = (RowRef.BuildingOf(level) is { } reference ? model.Buildings.Of(reference) : null) ?? NoBuilding;

            result = new PlanFloor(building, model.Levels.FloorNumberOf(level), level.Name, level.Elevation, level.Height, model.Levels.StoreyHeightOf(level));
        }

        return result;
    }
}
