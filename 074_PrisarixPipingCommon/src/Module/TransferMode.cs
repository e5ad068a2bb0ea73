namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Direction of a riser transfer between floors; None means no transfer.
    /// </summary>
    public enum TransferMode
    {
        None,

        Up,

        Down
    }
}
