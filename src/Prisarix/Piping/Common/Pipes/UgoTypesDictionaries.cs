namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Symbol type ids of the parts of the piping's vertical structures.
    /// </summary>
    public static class UgoTypesDictionaries
    {
        /// <summary>A vertical part of a pipe (<see cref="TbVerticalPipePart"/>); a cutting into it is 6505.</summary>
        public const int vert_pipe = 6540;
    }
}
