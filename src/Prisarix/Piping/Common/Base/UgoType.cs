namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Symbol type ids of the piping's vertical traces.
    /// </summary>
    public static class UgoType
    {
        /// <summary>A vertical pipe (<see cref="TbVerticalPipe"/>), a vertical trace as the riser (6009) is.</summary>
        public const int TbVerticalPipe = 6010;
    }
}
