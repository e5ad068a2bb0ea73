namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A long operation that <see cref="ProgressForm"/> runs on a worker thread; it reports its
    /// progress through <paramref name="state"/>.
    /// </summary>
    public delegate void DoWorkWithProgress(IProgressState state);
}
