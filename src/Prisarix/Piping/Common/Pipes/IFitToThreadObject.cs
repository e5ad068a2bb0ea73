namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Object placed on a pipe that is moved onto the pipe's thread when it is fitted to the trace.
    /// </summary>
    public interface IFitToThreadObject
    {
        /// <summary>
        /// True when the object follows the thread of the pipe it stands on.
        /// </summary>
        bool FitToThread { get; }
    }
}
