/*
 * Contract for obtaining a fresh IModelBuilder instance.
 */
namespace Prisarix.RbimExchange.Export.Factories.Interfaces
{
    using Services.Interfaces;

    public interface IModelBuilderFactory
    {
        IModelBuilder Create();
    }
}
