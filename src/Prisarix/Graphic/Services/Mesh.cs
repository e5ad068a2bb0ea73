using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Services
{
  /// <summary>
  /// Объект для моделирования поверхности треугольного многогранника
  /// </summary>
  internal readonly struct Mesh
  {
    /// <summary>
    /// Both arrays are kept as given, and the struct exposes them directly so callers can fill them
    /// after construction.
    /// </summary>
    internal Mesh(int[] triangleIndices, Point3D[] positions)
    {
      TriangleIndices = triangleIndices;
      Positions       = positions;
    }

    /// <summary>
    /// Индексы треугольников. 
    /// [0; Positions.Length); 
    /// Каждый третий индекс определяет новый треугольник
    /// Каждые три последовательных индекса определяют 3 точки треугольника в соответствии с Positions</summary>
    internal int[] TriangleIndices { get; }


    /// <summary>
    /// Координаты точек треугольников
    /// </summary>
    internal Point3D[] Positions { get; }
  }
}
