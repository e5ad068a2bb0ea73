namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Property sheet over the pipe threads of a run: the first and the last thread stand in for
    /// the first and the second pipe.
    /// </summary>
    public interface ITraceThreadsProperties : IThreadsProvider
    {
        /// <summary>
        /// The run whose threads the sheet shows.
        /// </summary>
        object Owner { get; }
    }
}
