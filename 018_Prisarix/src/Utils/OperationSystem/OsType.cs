namespace Prisarix.Utils.OperationSystem
{
    /// <summary>
    /// The operating system the program runs on, as <see cref="OS.CurrentOS"/> reports it.
    /// </summary>
    public enum OsType
    {
        Windows,
        Linux
    }
}
