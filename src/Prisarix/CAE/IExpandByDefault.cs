namespace Prisarix.CAE
{
    /// <summary>
    /// Marks a tree item that is shown expanded when its tree is first shown.
    /// </summary>
    public interface IExpandByDefault
    {
    }
}
