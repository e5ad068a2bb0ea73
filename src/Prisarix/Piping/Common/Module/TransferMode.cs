namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Direction of a riser transfer between floors; None means no transfer.
    /// </summary>
    public enum TransferMode
    {
        None,

        Up,

        Down,

        /// <summary>
        /// Every riser is transferred, whichever way it runs.
        /// </summary>
        Auto
    }
}
