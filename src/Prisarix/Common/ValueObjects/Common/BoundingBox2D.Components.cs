namespace Prisarix.Common.ValueObjects.Common
{
    public readonly partial struct BoundingBox2D
    {
        /// <summary>
        /// A box given by its corners; the maximum comes first, as in the builder.
        /// </summary>
        internal BoundingBox2D(in Position2D max, in Position2D min)
        {
            Max = max;
            Min = min;
            _isInitialized = true;
        }

        /// <summary>
        /// Every coordinate of <paramref name="left"/> is not less than the same coordinate of
        /// <paramref name="right"/>.
        /// </summary>
        private static bool AllComponentsGreaterOrEqual(in Position2D left, in Position2D right) =>
            left.X >= right.X && left.Y >= right.Y;

        private partial struct BuilderInternal
        {
            /// <summary>
            /// At least one point was added: until then the sentinel maxima lie below the minima.
            /// </summary>
            public bool IsValid() => _maxX >= _minX && _maxY >= _minY;
        }
    }
}
