/*
 * Exposes one read-only flag marking an object as a current transformer.
 */
namespace Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets
{
    public interface IDbElCurrentTransformerGadget
    {
        bool IsCurrentTransformer { get; }
    }
}
