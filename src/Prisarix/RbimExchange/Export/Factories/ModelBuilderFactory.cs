/*
 * Creates a new ModelBuilder on each call and hands it out as IModelBuilder.
 */
namespace Prisarix.RbimExchange.Export.Factories
{
    using Interfaces;
    using Services;
    using Services.Interfaces;

    public sealed class ModelBuilderFactory : IModelBuilderFactory
    {
        public IModelBuilder Create()
        {
            return new ModelBuilder();
        }
    }
}
