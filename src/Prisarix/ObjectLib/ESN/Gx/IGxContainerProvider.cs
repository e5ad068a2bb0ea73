/*
 * Hands out the IGxlContainer that holds this object's GxlGroup items.
 */
namespace Prisarix.ObjectLib.ESN.Gx
{
    public interface IGxContainerProvider
    {
        IGxlContainer GetContainer();
    }
}
