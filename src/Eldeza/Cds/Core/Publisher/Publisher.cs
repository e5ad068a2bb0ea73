/*
 * Runs one publish of a CDS model against the repository inside a single transaction. The publish
 * has five stages: mapping the model onto repository objects, then publishing family descriptions,
 * products, product instances and property values. The output is checked after every stage. Each
 * stage reads the mapping results that earlier stages placed in the shared PublishModelMap, so the
 * order of the stages matters.
 */
using Eldeza.Api.Model.Publish;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.Cds.Core.Tools;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Cds.Core.Publisher;

internal sealed class Publisher : IPublisher
{
    private readonly IResultOutput _output;
    private readonly IConcurrentRepository _repository;
    private readonly IPublishModelMapper _modelMapper;
    private readonly IProductInstancesPublisher _productInstancesPublisher;
    private readonly IPropertiesPublisher _propertiesPublisher;
    private readonly IPropertyMapper _propertyMapper;
    private readonly IProductsPublisher _productsPublisher;
    private readonly IFamilyDescriptionsPublisher _familyDescriptionsPublisher;

    internal Publisher(
        IResultOutput output,
        IConcurrentRepository repository,
        IPublishModelMapper modelMapper,
        IFamilyDescriptionsPublisher familyDescriptionsPublisher,
        IProductsPublisher productsPublisher,
        IProductInstancesPublisher productInstancesPublisher,
        IPropertiesPublisher propertiesPublisher,
        IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapper, nameof(propertyMapper));
        Guard.ThrowIf.Argument.IsNull(propertiesPublisher, nameof(propertiesPublisher));
        Guard.ThrowIf.Argument.IsNull(productInstancesPublisher, nameof(productInstancesPublisher));
        Guard.ThrowIf.Argument.IsNull(productsPublisher, nameof(productsPublisher));
        Guard.ThrowIf.Argument.IsNull(familyDescriptionsPublisher, nameof(familyDescriptionsPublisher));
        Guard.ThrowIf.Argument.IsNull(modelMapper, nameof(modelMapper));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(output, nameof(output));

        _output = output;
        _repository = repository;
        _modelMapper = modelMapper;
        _familyDescriptionsPublisher = familyDescriptionsPublisher;
        _productsPublisher = productsPublisher;
        _productInstancesPublisher = productInstancesPublisher;
        _propertiesPublisher = propertiesPublisher;
        _propertyMapper = propertyMapper;
    }

    public IResultOutput Publish(IPublishModel publishModel)
    {
        try
        {
            // Clears the output so that Validate judges only messages from this run, not state
            // left over from an earlier publish.
            _output.Clear();

            _repository.TryExecuteTransaction(writeAccess =>
            {
                // A new map per call, built inside the transaction, so mapping state is never
                // carried over between publishes.
                var publishModelMap = new PublishModelMap(publishModel);

                _modelMapper.Map(writeAccess, publishModelMap, _propertyMapper);

                // Each Validate stops the remaining stages as soon as any stage has left the
                // output in a non-success state.
                Validate();

                _familyDescriptionsPublisher.PublishFamilyDescriptions(writeAccess, publishModelMap);

                Validate();

                _productsPublisher.PublishProducts(writeAccess, publishModelMap, _propertyMapper);

                Validate();

                _productInstancesPublisher.PublishProductInstances(writeAccess, publishModelMap, _propertyMapper);

                Validate();

                _propertiesPublisher.PublishProperties(publishModelMap);

                Validate();
            },
            new TransactionInfo(TransactionDescription.Publish, TransactionMode.Single));
        }
        catch (Exception ex)
        {
            _output.ToOutput(ex);
        }

        return _output;
    }

    /// <summary>
    /// Adds a general failure message to whatever the failing stage reported, then throws to stop
    /// the remaining stages.
    /// </summary>
    private void Validate()
    {
        if (_output.State != ResultOutputState.Success)
        {
            _output.ToOutput("Publishing failed.", OutputLevel.Error);
            throw new InvalidOperationException("Publishing failed.");
        }
    }
}
