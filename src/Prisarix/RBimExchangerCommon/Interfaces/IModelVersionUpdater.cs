/*
 * Brings a deserialized model up to the current session version.
 */
namespace Prisarix.RBimExchangerCommon.Interfaces
{
    public interface IModelVersionUpdater<in TModel> where TModel:class,IVersionModel
    {
        void UpdateToActualVersion(TModel model);
    }
}
