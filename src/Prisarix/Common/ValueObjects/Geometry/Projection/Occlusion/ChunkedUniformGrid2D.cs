/*
 * Builds a 2D uniform grid over the X/Y extents of every scene triangle, so a point query returns
 * the triangles whose bounding boxes cover that point's cell. Build walks the scene's meshes three
 * times. The first pass finds the bounds and the triangle count. The second counts triangles per
 * cell and creates chunks on demand. The third fills cell storage sized from those counts. Cells
 * are grouped into 64x64 chunks, and chunks no triangle touches stay null. Before Build, or for a
 * scene with no triangles, every query returns SoATriangles.Empty.
 */
using System;
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

internal sealed class ChunkedUniformGrid2D
{
	public ChunkedUniformGrid2D(Single cellSize = 0.1f)
	{
		// The cell size must be positive because it divides every cell-index computation.
		Guard.ThrowIf.Argument.NegativeOrZero(cellSize, nameof(cellSize));
		this._cellSize = cellSize;
	}

	private SoATriangles Query(in Vector2 point)
	{
		if(IsEmpty)
			return SoATriangles.Empty;

		// The cell index is the floor of the offset from the grid origin divided by the cell size;
		// with cellSize 0.1, _min.X 0 and X 0.25, the index is 2. Points left of or below the
		// origin give negative indices, which the check below rejects.
		var cellX = (Int32)MathF.Floor((point.X - _min.X) / _cellSize);
		var cellY = (Int32)MathF.Floor((point.Y - _min.Y) / _cellSize);

		if(cellX < 0 || cellX >= _gridWidth
			|| cellY < 0 || cellY >= _gridHeight)
			return SoATriangles.Empty;

		var chunk = GetChunk(cellX, cellY);

		if(chunk == null)
			return SoATriangles.Empty;

		var localIndex = GetLocalIndex(cellX, cellY);
		// A cell inside an existing chunk that no triangle covers has a null entry, so null is
		// mapped to Empty.
		return chunk.Cells[localIndex] ?? SoATriangles.Empty;
	}

	public void Build(Scene scene)
	{
		// The bounds start inverted so the first triangle sets both of them.
		var sceneMin = new Vector2(Single.MaxValue, Single.MaxValue);
		var sceneMax = new Vector2(Single.MinValue, Single.MinValue);
		var allTrianglesCount = 0;

		ForeachTriangle(
			scene,
			(vertices, _) =>
			{
				var minTriVertex = new Vector2(
					MathF.Min(vertices.V1.X, MathF.Min(vertices.V2.X, vertices.V3.X)),
					MathF.Min(vertices.V1.Y, MathF.Min(vertices.V2.Y, vertices.V3.Y)));

				var maxTriVertex = new Vector2(
					MathF.Max(vertices.V1.X, MathF.Max(vertices.V2.X, vertices.V3.X)),
					MathF.Max(vertices.V1.Y, MathF.Max(vertices.V2.Y, vertices.V3.Y)));

				sceneMin = Vector2.Min(sceneMin, minTriVertex);
				sceneMax = Vector2.Max(sceneMax, maxTriVertex);
				allTrianglesCount++;
			},
			this);

		if(allTrianglesCount == 0)
			return;

		IsEmpty = false;
		_min = sceneMin;
		// The extra cell keeps the maximum coordinate in range, since its floored index equals the
		// span divided by the cell size.
		_gridWidth = checked((Int32)MathF.Ceiling((sceneMax.X - sceneMin.X) / _cellSize) + 1);
		_gridHeight = checked((Int32)MathF.Ceiling((sceneMax.Y - sceneMin.Y) / _cellSize) + 1);
		// Rounds up to whole chunks; for example, a width of 100 gives (100+63)>>6 = 2 chunks.
		_chunksX = checked(_gridWidth + ChunkSize - 1) >> ChunkShift;
		_chunksY = checked(_gridHeight + ChunkSize - 1) >> ChunkShift;
		_chunks = new Chunk[checked(_chunksX * _chunksY)];

		ForeachTriangle(
			scene,
			static (vertices, context) =>
				context.CountTriangleInCells(vertices.V1, vertices.V2, vertices.V3),
			this);

		// Cell arrays are sized from the counts, so the counting pass must finish before
		// AddTriangle runs.
		foreach(var chunk in _chunks)
		{
			chunk?.AllocateCells();
		}

		ForeachTriangle(
			scene,
			static (vertices, context) =>
				context.AddTriangle(vertices.V1, vertices.V2, vertices.V3),
			this);
	}

	private static void ForeachTriangle<TContext>(
		Scene scene,
		Action<(Vector3 V1, Vector3 V2, Vector3 V3), TContext> action,
		TContext ctx)
	{
		foreach(var mesh in scene.Meshes)
		{
			var indices = mesh.Indices;
			var all = mesh.Vertices;
			// Indices are read in triples; one or two trailing indices are dropped by the integer
			// division.
			var indicesCount = indices.Count / 3;

			for(Int32 j = 0; j < indicesCount; j++)
			{
				var i0 = indices[j * 3];
				var i1 = indices[j * 3 + 1];
				var i2 = indices[j * 3 + 2];

				var tri = (V1: all[i0], V2: all[i1], V3: all[i2]);

				action(tri, ctx);
			}
		}
	}

	private void CountTriangleInCells(Vector3 v1, Vector3 v2, Vector3 v3)
	{
		var (minX, minY, maxX, maxY) = DetermineCellBounds(v1, v2, v3);

		for(var cy = minY; cy <= maxY; cy++)
		{
			for(var cx = minX; cx <= maxX; cx++)
			{
				// Chunks are created only here, so AddTriangle can later use GetChunk without a
				// null check, because it visits the same cells.
				var chunk = GetOrCreateChunk(cx, cy);
				var localIndex = GetLocalIndex(cx, cy);
				chunk.Counts[localIndex]++;
			}
		}
	}

	private (Int32 minX, Int32 minY, Int32 maxX, Int32 maxY) DetermineCellBounds(
		Vector3 v1,
		Vector3 v2,
		Vector3 v3)
	{
		var minPointX = MathF.Min(v1.X, MathF.Min(v2.X, v3.X));
		var minPointY = MathF.Min(v1.Y, MathF.Min(v2.Y, v3.Y));
		var maxPointX = MathF.Max(v1.X, MathF.Max(v2.X, v3.X));
		var maxPointY = MathF.Max(v1.Y, MathF.Max(v2.Y, v3.Y));

		// Only the triangle's 2D bounding box is used, so a cell may list triangles that do not
		// truly cover it. The clamps below keep indices inside the grid.
		var minX = (Int32)MathF.Floor((minPointX - _min.X) / _cellSize);
		var minY = (Int32)MathF.Floor((minPointY - _min.Y) / _cellSize);
		var maxX = (Int32)MathF.Floor((maxPointX - _min.X) / _cellSize);
		var maxY = (Int32)MathF.Floor((maxPointY - _min.Y) / _cellSize);

		minX = Math.Max(0, minX);
		minY = Math.Max(0, minY);
		maxX = Math.Min(_gridWidth - 1, maxX);
		maxY = Math.Min(_gridHeight - 1, maxY);

		return (minX, minY, maxX, maxY);
	}

	private void AddTriangle(Vector3 v1, Vector3 v2, Vector3 v3)
	{
		var (minX, minY, maxX, maxY) = DetermineCellBounds(v1, v2, v3);

		for(var cy = minY; cy <= maxY; cy++)
		{
			for(var cx = minX; cx <= maxX; cx++)
			{
				var chunk = GetChunk(cx, cy);
				var localIndex = GetLocalIndex(cx, cy);
				// The cell was sized with this triangle already counted, because both passes
				// compute identical cell ranges.
				chunk.Cells[localIndex].Add(v1, v2, v3);
			}
		}
	}

	public SoATriangles GetPotentiallyOverlappingTriangles(in Vector3 rayOrigin)
	{
		// Z is dropped, so only the ray origin's X and Y select the cell.
		var origin2D = new Vector2(rayOrigin.X, rayOrigin.Y);
		return Query(origin2D);
	}

	private Chunk GetChunk(Int32 cellX, Int32 cellY)
	{
		var chunkIndex = GetChunkIndex(cellX, cellY);
		return _chunks[chunkIndex];
	}

	private Chunk GetOrCreateChunk(Int32 cellX, Int32 cellY)
	{
		var chunkIndex = GetChunkIndex(cellX, cellY);
		var chunk = _chunks[chunkIndex];

		if(chunk == null)
		{
			chunk = new Chunk();
			_chunks[chunkIndex] = chunk;
		}

		return chunk;
	}

	private Int32 GetChunkIndex(Int32 cellX, Int32 cellY)
	{
		// Chunks are stored row-major; cell (130, 70) with _chunksX 3 gives chunk row 1, column 2,
		// index 5.
		return (cellY >> ChunkShift) * _chunksX + (cellX >> ChunkShift);
	}

	private static Int32 GetLocalIndex(Int32 cellX, Int32 cellY)
	{
		// The position within the chunk is row-major in 64-wide rows; cell (130, 70) gives
		// (6<<6)+2 = 386.
		return ((cellY & ChunkMask) << ChunkShift) + (cellX & ChunkMask);
	}

	private sealed class Chunk
	{
		public SoATriangles[]? Cells;
		public Int32[]? Counts = new Int32[CellsPerChunk];

		public void AllocateCells()
		{
			Cells = new SoATriangles[CellsPerChunk];

			for(var i = 0; i < CellsPerChunk; i++)
			{
				if(Counts![i] > 0)
					Cells[i] = new SoATriangles(Counts[i]);
			}

			// The counts are released once the cells are sized.
			Counts = null;
		}
	}

	private Boolean IsEmpty { get; set; } = true;
	private const Int32 ChunkShift = 6;
	private const Int32 ChunkSize = 1 << ChunkShift;
	private const Int32 ChunkMask = ChunkSize - 1;
	private const Int32 CellsPerChunk = ChunkSize * ChunkSize;
	private readonly Single _cellSize;
	private Chunk?[] _chunks = null!;
	private Int32 _chunksX;
	private Int32 _chunksY;
	private Vector2 _min;
	private Int32 _gridWidth;
	private Int32 _gridHeight;
}
