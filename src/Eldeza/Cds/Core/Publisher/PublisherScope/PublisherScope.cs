/*
 * Dependency scope for one publisher, with no parent scope. It registers the given repository and
 * output as instances, then registers factories for every publishing service. A factory lambda
 * runs only when it is called, so it may resolve services that are registered further down.
 * IPublisher is registered first even though it needs all the others.
 */
using Evos.Api.Model.Output;
using Eldeza.Api.Repository;
using Eldeza.Cds.Core.Components;
using Eldeza.Cds.Core.Mapping;
using Eldeza.Cds.Core.PropertyAccessors;
using Eldeza.Cds.Core.PropertyComparator;
using Eldeza.Cds.Core.Tools;
using Eldeza.Cds.Core.Tools.Interfaces;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Publisher.PublisherScope;

public sealed class PublisherScope : ComponentsScope
{
    internal PublisherScope(IResultOutput resultOutput, IConcurrentRepository repository)
        : base(baseScope: default)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        Register(repository);
        Register(resultOutput);

        // Builds the top-level publisher by resolving each stage service from this same scope.
        Register<IPublisher>(() => new Publisher(
            Resolve<IResultOutput>(),
            Resolve<IConcurrentRepository>(),
            Resolve<IPublishModelMapper>(),
            Resolve<IFamilyDescriptionsPublisher>(),
            Resolve<IProductsPublisher>(),
            Resolve<IProductInstancesPublisher>(),
            Resolve<IPropertiesPublisher>(),
            Resolve<IPropertyMapper>()));

        Register<IPublishModelMapper>(() => new PublishModelMapper(
            Resolve<IProductMapper>(),
            Resolve<IResultOutput>()));

        Register<IFamilyDescriptionsPublisher>(() => new FamilyDescriptionsPublisher(
            Resolve<IResultOutput>(),
            new ApiConcurrentRepositoryTypeSystem().TypeDefinitionSchema));

        Register<IProductsPublisher>(() => new ProductsPublisher(
            Resolve<IResultOutput>()));

        // Uses the constructor's resultOutput directly instead of Resolve. It is the same object
        // registered above.
        Register<IProductInstancesPublisher>(() => new ProductInstancesPublisher(
            resultOutput,
            Resolve<IProductInstanceMapper>()));

        Register<IPropertyMapAccessorProvider>(() => new PropertyMapAccessorProvider(
            Resolve<IResultOutput>()));

        Register<IModelIdSerializer>(() => new ModelIdSerializer());

        Register<IInstanceIdSerializer>(() => new InstanceIdSerializer());

        Register<IPropertiesPublisher>(() => new PropertiesPublisher(
            resultOutput,
            Resolve<IPropertyMapAccessorProvider>(),
            Resolve<IPropertyMapComparator>(),
            Resolve<IInstanceIdSerializer>()));

        Register<IProductMapper>(() => new ProductMapper(
            Resolve<IPropertyMapComparator>(),
            Resolve<IModelIdSerializer>()));

        Register<IProductInstanceMapper>(() => new ProductInstanceMapper(
            Resolve<IPropertyMapComparator>()));

        // The comparator gets its value-object comparators from a new type system object, separate
        // from the one created for the family descriptions publisher.
        Register<IPropertyMapComparator>(() => new PropertyMapComparator(
            Resolve<IPropertyMapAccessorProvider>(),
            new ApiConcurrentRepositoryTypeSystem().ComparerProvider,
            resultOutput));

        Register<IPropertyMapper>(() => new PropertyMapper());
    }
}
