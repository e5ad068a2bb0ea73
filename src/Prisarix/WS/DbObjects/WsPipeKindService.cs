namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// The pipe kinds that stand where a run or a pipe part has no catalogue pipe bound.
    /// </summary>
    public static class WsPipeKindService
    {
        /// <summary>
        /// The water-supply kind of a pipe that names none.
        /// </summary>
        public static WSPipeKind DefaultWsPipeKind { get; } = new WSPipeKind(string.Empty);

        /// <summary>
        /// The sewer kind of a pipe that names none.
        /// </summary>
        public static SewerPipeKind DefaultSewerPipeKind { get; } = new SewerPipeKind(string.Empty);
    }
}
