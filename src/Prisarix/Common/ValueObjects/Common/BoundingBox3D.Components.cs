namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct BoundingBox3D
{
    /// <summary>
    /// A box given by its corners; the maximum comes first, as in the builder.
    /// </summary>
    internal BoundingBox3D(in Position3D max, in Position3D min)
    {
        Max = max;
        Min = min;
        _isInitialized = true;
    }

    /// <summary>
    /// Every coordinate of <paramref name="left"/> is not less than the same coordinate of
    /// <paramref name="right"/>.
    /// </summary>
    private static bool AllComponentsGreaterOrEqual(in Position3D left, in Position3D right) =>
        left.X >= right.X && left.Y >= right.Y && left.Z >= right.Z;

    private partial struct BuilderInternal
    {
        /// <summary>
        /// At least one point was added: until then the sentinel maxima lie below the minima.
        /// </summary>
        public bool IsValid() => _maxX >= _minX && _maxY >= _minY && _maxZ >= _minZ;

        /// <summary>
        /// Replaces the collected box by the box of its eight corners moved by
        /// <paramref name="transformation"/>. A builder without points stays without points.
        /// </summary>
        public void TransformBy(in TransformationMatrixStruct transformation)
        {
            if (!IsValid())
            {
                return;
            }

            var xs = new[] { _minX, _maxX };
            var ys = new[] { _minY, _maxY };
            var zs = new[] { _minZ, _maxZ };
            this = new BuilderInternal();
            foreach (var x in xs)
            {
                foreach (var y in ys)
                {
                    foreach (var z in zs)
                    {
                        AddPoint(new Position3D(x, y, z) * transformation);
                    }
                }
            }
        }
    }
}
