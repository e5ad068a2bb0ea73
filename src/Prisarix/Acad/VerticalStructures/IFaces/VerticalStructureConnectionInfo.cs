namespace Prisarix.Acad.VerticalStructures.IFaces
{
    /// <summary>
    /// One piece of a vertical structure as its view shows it, from top to bottom: the length of the
    /// piece down to a level, the level and its absolute height, and what is drawn for the piece.
    /// </summary>
    public sealed class VerticalStructureConnectionInfo
    {
        /// <summary>
        /// A piece that ends at a level where a connection is made.
        /// </summary>
        /// <param name="length">Length of the piece down to the level.</param>
        /// <param name="level">Height of the level.</param>
        /// <param name="absoluteLevel">Height of the level with the floor's absolute height added.</param>
        public VerticalStructureConnectionInfo(double length, double level, double absoluteLevel)
        {
            Length = length;
            Level = level;
            AbsoluteLevel = absoluteLevel;
            DrawConnection = true;
        }

        /// <summary>
        /// A piece without a level at its end (the last piece down to the bottom of the stand).
        /// </summary>
        /// <param name="length">Length of the piece.</param>
        /// <param name="drawConnection">Whether a connection is drawn at the piece's end.</param>
        public VerticalStructureConnectionInfo(double length, bool drawConnection)
        {
            Length = length;
            DrawConnection = drawConnection;
        }

        /// <summary>
        /// Length of the piece.
        /// </summary>
        public double Length { get; }

        /// <summary>
        /// Height of the level at the piece's end; zero when the piece has no level.
        /// </summary>
        public double Level { get; }

        /// <summary>
        /// Level plus the floor's absolute height.
        /// </summary>
        public double AbsoluteLevel { get; }

        /// <summary>
        /// Whether the connection at the level is drawn.
        /// </summary>
        public bool DrawConnection { get; set; }

        /// <summary>
        /// Whether the piece itself is drawn.
        /// </summary>
        public bool DrawTrace { get; set; } = true;

        /// <summary>
        /// Whether the piece is a cutting part of the stand.
        /// </summary>
        public bool CuttingPart { get; set; }
    }
}
