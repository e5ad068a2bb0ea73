/*
 * Serializable placement record for a building: number, name, insertion point and rotation about Z
 * in degrees, each persisted under its column name. Derived members turn these values into a
 * display string, a point and a rotated X direction. IsEmpty holds when the point is the origin
 * and that direction still lies along X.
 */
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Reflection;
using Prisarix.Extensions;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
#nullable disable
namespace Prisarix.CAE.Module.BuildingModel;

[ItemSerializable]
public sealed class BuildingInsertAreaMatrix : IBuildingInsertAreaMatrix
{
    /// <summary>
    /// Shared sentinel named "-".
    /// </summary>
    public static readonly IBuildingInsertAreaMatrix EmptyMatrix = new BuildingInsertAreaMatrix("-");
    private                bool                      _lastUsed;

    public BuildingInsertAreaMatrix() { }

    public BuildingInsertAreaMatrix(string matrixName) => Name = matrixName;

    [ColumnInfo(Name = "BuildingNumber")]
    public int BuildingNumber { get; set; } = -1;

    [ColumnInfo(Name = "Name")]
    public string Name { get; set; } = string.Empty;

    [ColumnInfo(Name = "LastUsed")]
    public bool LastUsed
    {
        // This is a reference comparison, so only the shared EmptyMatrix instance reads false,
        // whatever was stored in it.
        get => this == EmptyMatrix ? false : _lastUsed;
        set => _lastUsed = value;
    }

    [ColumnInfo(Name = "X")]
    public double X { get; set; }

    [ColumnInfo(Name = "Y")]
    public double Y { get; set; }


    [ColumnInfo(Name = "Z")]
    public double Z { get; set; }

    [ColumnInfo(Name = "RotationAngle")]
    public double RotationAngle { get; set; }

    public string         FullName           => $"{Name} [X={X}, Y={Y}, Z={Z}, ∠={RotationAngle}°]";
    public Point3d        InsertPosition     => new(X, Y, Z);
    /// <summary>
    /// Degrees are converted to radians first. For example, RotationAngle 90 turns the X axis into
    /// the Y direction.
    /// </summary>
    public Point3d        InsertRotationAngle => Point3d.AxeX.GetRotated(Point3d.AxeZ, RotationAngle.ToRadians());
    public bool           IsEmpty            => InsertPosition.IsZeroLength && MathUtils.IsCodirectional(InsertRotationAngle, Point3d.AxeX);
}
