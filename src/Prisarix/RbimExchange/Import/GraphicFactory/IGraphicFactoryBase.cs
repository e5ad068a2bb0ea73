namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Common type of the graphic factories, so that factories for different graphic types can be
    /// kept in one table; the typed Create method of <see cref="GraphicFactory{T}"/> is reached
    /// through reflection.
    /// </summary>
    public interface IGraphicFactoryBase
    {
    }
}
