using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Services 
{
  /// <summary>
  /// Ограничивающий объем
  /// </summary>
  public sealed class BoundingBox
  {
    /// <summary>
    /// Позиция вызывающего объема на сцене
    /// </summary>
    public Point3D Position { get;  }
    
    /// <summary>
    /// Размер ограничивающего объема
    /// </summary>
    public Vector3D Size { get; }
    
    /// <inheritdoc />
    public BoundingBox(Point3D position, Vector3D size)
    {
      // Position is the minimum corner of the volume and Size is its extent along each axis, so
      // the opposite corner is Position + Size.
      Position = position;
      Size     = size;
    }
  }
}
