using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
///     Building origin.
/// </summary>
/// <param name="X">Origin X.</param>
/// <param name="Y">Origin Y.</param>
/// <param name="Rotation">Counter-clockwise rotation.</param>
public readonly record struct BuildingOrigin(double X, double Y, double Rotation)
{
    /// <summary>
    ///     Reads the referenced building's origin, or the default origin.
    /// </summary>
    /// <param name="buildings">Buildings.</param>
    /// <param name="building">Building row, or null for none.</param>
    /// <returns>Origin to transport against.</returns>
    public static BuildingOrigin Of(ILevelBuildings buildings, RowRef? building)
    {
        ThrowIf.Argument.IsNull(buildings);
        // A null row or an unknown building both fall back to the default origin, which is zero
        // offset and zero rotation.
        return building is { } number && buildings.Of(number) is { } found ? found.Origin : default;
    }

    /// <summary>
    ///     All three fields are finite.
    /// </summary>
    /// <returns>True when the origin can transport safely.</returns>
    public bool IsFinite => double.IsFinite(X) && double.IsFinite(Y) && double.IsFinite(Rotation);

    /// <summary>
    ///     Converts a level-space pose to project space.
    /// </summary>
    /// <param name="level">Pose.</param>
    /// <returns>Project pose.</returns>
    public PlanPose ToProject(PlanPose level)
    {
        // The transform uses scale 1, so only translation and rotation apply.
        return Transform.ToSheet(level);
    }

    /// <summary>
    ///     Converts a project-space pose to level space.
    /// </summary>
    /// <param name="project">Pose.</param>
    /// <returns>Level pose.</returns>
    public PlanPose ToLevel(PlanPose project)
    {
        // This is the inverse direction of ToProject and uses the same transform.
        return Transform.ToLevel(project);
    }

    /// <summary>
    ///     Converts a level-space contour to project space.
    /// </summary>
    /// <param name="level">Contour.</param>
    /// <returns>Project contour.</returns>
    public RoomContour ToProject(RoomContour level)
    {
        // A null contour throws before the origin pose is built.
        ThrowIf.Argument.IsNull(level);
        // The contour is moved with this origin as a pose made of X, Y and Rotation.
        return level.ToLevel(new PlanPose(X, Y, Rotation));
    }

    /// <summary>
    /// A new transform is built on each access. It is cheap, and the struct stays field-only.
    /// </summary>
    private PlanTransform Transform => new(X, Y, Rotation, 1);
}
