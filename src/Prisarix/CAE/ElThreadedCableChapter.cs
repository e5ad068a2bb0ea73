namespace Prisarix.CAE
{
    /// <summary>
    /// Heading row of a group's cable table: it stands before the threaded cables of one cable
    /// out and names them as "feeder : port" (or "feeder : owner").
    /// </summary>
    public sealed class ElThreadedCableChapter
    {
        /// <summary>
        /// Name of the cable run the following rows belong to.
        /// </summary>
        public string CableName { get; set; } = string.Empty;

        public override string ToString()
        {
            return CableName;
        }
    }
}
