using System;
using System.Numerics;


namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Buckets scene triangles into a uniform grid over the XY plane, so a lookup point gets only the
/// triangles whose XY bounding box covers its cell, whatever their Z.
/// </summary>
internal sealed class UniformGrid2D
{
    private readonly float _cellSize;
    private SoATriangles[,] _grid;
    private Vector2 _min;
    private int _gridHeight;
    private int _gridWidth;

    /// <summary>
    /// The cell size is in the same units as the vertex X and Y coordinates. Smaller cells give
    /// shorter candidate lists but more cells.
    /// </summary>
    public UniformGrid2D(float cellSize = .1f)
    {
        _cellSize = cellSize;
    }

    /// <summary>
    /// Обрабатывает все треугольники сцены, вызывая переданный делегат <paramref name="action"/> для каждого треугольника.
    /// </summary>
    /// <typeparam name="TContext">Тип пользовательского контекста, передаваемого в делегат.</typeparam>
    /// <param name="scene">Сцена с мешами, из которых извлекаются треугольники.</param>
    /// <param name="action">
    /// Делегат, принимающий индексы вершин треугольника, его вершины и произвольный пользовательский контекст.
    /// </param>
    /// <param name="ctx">Пользовательский контекст, который будет передан в каждый вызов делегата.</param>
    private static void ForeachTriangle<TContext>(
        Scene scene,
        Action<(int I1, int I2, int I3), (Vector3 V1, Vector3 V2, Vector3 V3), TContext> action,
        TContext ctx)
    {
        foreach (var mesh in scene.Meshes)
        {
            var indices = mesh.Indices;
            var vertices = mesh.Vertices;
            // Any trailing indices that do not make a whole triangle are ignored.
            int triangleCount = indices.Count / 3;

            for (int t = 0; t < triangleCount; t++)
            {
                int i1 = indices[t * 3];
                int i2 = indices[t * 3 + 1];
                int i3 = indices[t * 3 + 2];

                Vector3 v1 = vertices[i1];
                Vector3 v2 = vertices[i2];
                Vector3 v3 = vertices[i3];

                action((i1, i2, i3), (v1, v2, v3), ctx);
            }
        }
    }

    private bool IsEmpty 
    { 
        get; 
        set; 
    }

    /// <summary>
    /// Must use the same cell range as AddTriangle, so that the capacities counted here match the
    /// number of adds in the second pass.
    /// </summary>
    private void CountTriangleInCells(in Vector3 v1, in Vector3 v2, in Vector3 v3, int[,] trianglesPerCell)
    {
        var (xMin, yMin, xMax, yMax) = DetermineCellBounds(v1, v2, v3);
       
        for (int x = yMin; x <= yMax; x++)
        {
            for (int y = xMin; y <= xMax; y++)
            {
                // Cells are indexed [X cell, Y cell]. The outer variable walks the Y range and the
                // inner one walks the X range.
                trianglesPerCell[y, x]++;
            }
        }
    }

    /// <summary>
    /// Определяет минимальные и максимальные индексы ячеек, которые покрывает треугольник.
    /// </summary>
    /// <param name="v1">Первая вершина треугольника.</param>
    /// <param name="v2">Вторая вершина треугольника.</param>
    /// <param name="v3">Третья вершина треугольника.</param>
    /// <returns>
    /// Кортеж <c>(xMin, yMin, xMax, yMax)</c>, где:
    /// <list type="bullet">
    /// <item><description><c>xMin</c> минимальный индекс ячейки по X;</description></item>
    /// <item><description><c>yMin</c> минимальный индекс ячейки по Y;</description></item>
    /// <item><description><c>xMax</c> максимальный индекс ячейки по X;</description></item>
    /// <item><description><c>yMax</c> максимальный индекс ячейки по Y.</description></item>
    /// </list>
    /// Индексы ограничены границами <see cref="_gridWidth"/> и <see cref="_gridHeight"/>.
    /// </returns>
    private (int xMin, int yMin, int xMax, int yMax) DetermineCellBounds(in Vector3 v1, in Vector3 v2, in Vector3 v3)
    {
        // Определяем bounding box треугольника в плоскости XY
        float triMinX = MathF.Min(v1.X, MathF.Min(v2.X, v3.X));
        float triMinY = MathF.Min(v1.Y, MathF.Min(v2.Y, v3.Y));
        float triMaxX = MathF.Max(v1.X, MathF.Max(v2.X, v3.X));
        float triMaxY = MathF.Max(v1.Y, MathF.Max(v2.Y, v3.Y));

        // Вычисляем индексы ячеек
        int xMin = (int)MathF.Floor((triMinX - _min.X) / _cellSize);
        int yMin = (int)MathF.Floor((triMinY - _min.Y) / _cellSize);
        int xMax = (int)MathF.Floor((triMaxX - _min.X) / _cellSize);
        int yMax = (int)MathF.Floor((triMaxY - _min.Y) / _cellSize);

        // Ограничиваем границами сетки
        xMin = Math.Max(0, xMin);
        yMin = Math.Max(0, yMin);
        xMax = Math.Min(_gridWidth - 1, xMax);
        yMax = Math.Min(_gridHeight - 1, yMax);

        return (xMin, yMin, xMax, yMax);
    }


    private void AddTriangle(in Vector3 v1, in Vector3 v2, in Vector3 v3)
    {
        var (xMin, yMin, xMax, yMax) = DetermineCellBounds(v1, v2, v3);
   
        for (int x = yMin; x <= yMax; x++)
        {
            for (int y = xMin; y <= xMax; y++)
            {
                // Uses the same [X cell, Y cell] order as the count pass.
                _grid[y, x].Add(in v1, in v2, in v3);
            }
        }
    }

    /// <summary>
    /// Возвращает структуру <see cref="SoATriangles"/>, содержащую все треугольники,
    /// которые потенциально могут пересекаться с заданной точкой.
    /// </summary>
    /// <param name="point">Точка, для которой нужно получить потенциально пересекающие треугольники.</param>
    /// <returns>
    /// Объект <see cref="SoATriangles"/> с треугольниками, покрывающими ячейку сетки,
    /// соответствующую точке. Если ячейка пуста или точка находится вне сетки,
    /// возвращается <see cref="SoATriangles.Empty"/>.
    /// </returns>
    private SoATriangles Query(in Vector2 point)
    {
        // Set when Build found no triangles. In that case the grid and its bounds were never
        // allocated.
        if (IsEmpty)
            return SoATriangles.Empty;

        int ix = (int)MathF.Floor((point.X - _min.X) / _cellSize);
        int iy = (int)MathF.Floor((point.Y - _min.Y) / _cellSize);

        if (ix < 0 || ix >= _gridWidth || iy < 0 || iy >= _gridHeight)
            return SoATriangles.Empty;

        // The grid is stored [X cell, Y cell], matching the order used in Build.
        return _grid[ix, iy];
    }

    public void Build(Scene scene)
    {
        // Сначала считаем bounding box всех объектов
        Vector2 sceneMin = new(float.MaxValue, float.MaxValue);
        Vector2 sceneMax = new(float.MinValue, float.MinValue);

        int allTrianglesCount = 0;
        // This lambda captures locals to accumulate the bounds. The context argument is not used.
        ForeachTriangle(scene, (_, vertices, _) => 
        {
            sceneMin = Vector2.Min(sceneMin, new Vector2(
                MathF.Min(vertices.V1.X, MathF.Min(vertices.V2.X, vertices.V3.X)),
                MathF.Min(vertices.V1.Y, MathF.Min(vertices.V2.Y, vertices.V3.Y))));

            sceneMax = Vector2.Max(sceneMax, new Vector2(
                MathF.Max(vertices.V1.X, MathF.Max(vertices.V2.X, vertices.V3.X)),
                MathF.Max(vertices.V1.Y, MathF.Max(vertices.V2.Y, vertices.V3.Y))));

            allTrianglesCount++;
        }, this);

        // With no triangles the bounds would still be MaxValue and MinValue, so the grid sizing
        // below cannot run.
        if (allTrianglesCount == 0)
        {
            IsEmpty = true;

            return; 
        }

        _min = sceneMin;
        // The +1 leaves room for a point exactly on the max edge. For example, a width of 0.3 with
        // cells of 0.1 gives Ceiling(3) + 1 = 4 cells, and the max X lands in Floor(3) = index 3.
        _gridWidth = (int)MathF.Ceiling((sceneMax.X - sceneMin.X) / _cellSize) + 1;
        _gridHeight = (int)MathF.Ceiling((sceneMax.Y - sceneMin.Y) / _cellSize) + 1;

        // 1-й проход: подсчитываем количество объектов в каждой ячейке
        var trianglesPerCell = new int[_gridWidth, _gridHeight];
        // The lambda is static, so the grid and counts travel in the tuple context instead of a
        // capture.
        ForeachTriangle(scene, static (_, vertices, ctx) => 
        {
            ctx.Grid.CountTriangleInCells(vertices.V1, vertices.V2, vertices.V3, ctx.trianglesPerCell);
        }, (Grid: this, trianglesPerCell));

        // Выделяем память под каждую ячейку
        _grid = new SoATriangles[_gridWidth, _gridHeight];
        for (int y = 0; y < _gridHeight; y++)
        {
            for (int x = 0; x < _gridWidth; x++)
            {
                // Only cells that at least one triangle touches are constructed.
                if (trianglesPerCell[x, y] > 0)
                    _grid[x, y] = new SoATriangles(trianglesPerCell[x, y]);
            }
        }

        // 2-й проход: помещаем объекты в ячейки
        ForeachTriangle(scene, static (_, vertices, ctx) =>
        {
            ctx.AddTriangle(vertices.V1, vertices.V2, vertices.V3);
        }, this);
    }

    /// <summary>
    /// Z is dropped, so the lookup returns triangles above and below the ray origin alike.
    /// </summary>
    public SoATriangles GetPotentiallyOverlappingTriangles(in Vector3 rayOrigin) => Query(new Vector2(rayOrigin.X, rayOrigin.Y));
}
