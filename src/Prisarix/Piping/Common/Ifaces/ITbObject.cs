namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Marks an object of the piping systems (pipes, fittings, fixtures and their markers), so that
    /// it can be told apart from the objects of other disciplines in the same drawing.
    /// </summary>
    public interface ITbObject
    {
    }
}
