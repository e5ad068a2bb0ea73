/*
 * Upgrades a model in place to the version ToVersion returns.
 */
namespace Prisarix.RBimExchangerCommon.Interfaces
{
    public interface IModelVersionConverter<in TModel> where TModel : class, IVersionModel
    {
        int ToVersion();

        void Convert(TModel model);

    }
}
