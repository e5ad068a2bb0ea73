using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.SensorInstaller;

/// <summary>
/// Start and end of one linear detector beam.
/// </summary>
public sealed class LinearSensorCoord
{
    public LinearSensorCoord(Point3d firstC1, Point3d firstC2)
    {
        // Copies the coordinates so later changes to the caller's points do not move the beam.
        FirstC1 = new Point3d(firstC1.X, firstC1.Y, firstC1.Z);
        FirstC2 = new Point3d(firstC2.X, firstC2.Y, firstC2.Z);
    }

    /// <summary>
    /// Первая точка 
    /// </summary>
    public Point3d FirstC1 { get; set; }

    /// <summary>
    /// Вторая точка
    /// </summary>
    public Point3d FirstC2 { get; set; }

    /// <summary>
    /// Угол относительно горизонтали в радианах
    /// </summary>
    public double Angle { get; set; }
}
