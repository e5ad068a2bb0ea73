/*
 * Wraps an exchange model builder so that each new product, linear product and product instance is
 * recorded against the project object it was made from. Later code can then ask which source
 * object a container came from. The three creation methods first build the object, through the
 * builder or the owner product, and then pass it to Register. GetOrAddExistingProduct goes
 * straight to the builder and records nothing. That map is the only state the class keeps, so
 * entries last as long as the registry itself.
 */
using System;
using System.Collections.Generic;
using Evos.Api.Model;
using Evos.Api.Model.Identifiers;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Common.Extensions;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Evos.Services;


    /// <summary>
    /// Реестр созданных продуктов и соответствия exchange-объектов исходным объектам проекта.
    /// </summary>
public sealed class ProductRegistry : IProductRegistry
{
    private readonly IExchangeModelBuilder _modelBuilder;
    /// <summary>
    /// Keys are the read-only views returned by AsReadOnly, not the containers themselves. A lookup
    /// finds an entry only when the container passed to GetSourceObject matches that view under the
    /// dictionary's default comparer.
    /// </summary>
    private readonly Dictionary<IReadOnlyExchangePropertyContainer, object> _sourceObjects = new();

    /// <summary>
    /// Инициализирует регистр продуктов.
    /// </summary>
    /// <param name="modelBuilder">Строитель SerDe-модели.</param>
    public ProductRegistry(IExchangeModelBuilder modelBuilder)
    {
        modelBuilder.VerifyArgumentIsNotNull(nameof(modelBuilder));
        _modelBuilder = modelBuilder;
    }

    /// <inheritdoc />
    public INewExchangeProduct NewProduct(object sourceObject)
    {
        sourceObject.VerifyArgumentIsNotNull(nameof(sourceObject));
        INewExchangeProduct product = _modelBuilder.NewProduct();
        Register(product, sourceObject);
        return product;
    }

    /// <inheritdoc />
    public IExchangeLinearProduct NewLinearProduct(object sourceObject, Length length, LinearProfile profile)
    {
        sourceObject.VerifyArgumentIsNotNull(nameof(sourceObject));
        length.VerifyArgumentIsNotNull(nameof(length));
        profile.VerifyArgumentIsNotNull(nameof(profile));

        IExchangeLinearProduct product = _modelBuilder.NewLinearProduct(length, profile);
        Register(product, sourceObject);
        return product;
    }

    /// <inheritdoc />
    public IExistingExchangeProduct GetOrAddExistingProduct(EvosModelId productId)
    {
        productId.VerifyArgumentIsNotNull(nameof(productId));
        // Existing products are never registered, so GetSourceObject returns null for them.
        return _modelBuilder.GetOrAddExistingProduct(productId);
    }

    /// <inheritdoc />
    public IExchangeProductInstance NewProductInstance(object sourceObject, IExchangeProduct ownerProduct, INewExchangeProduct childProduct)
    {
        sourceObject.VerifyArgumentIsNotNull(nameof(sourceObject));
        ownerProduct.VerifyArgumentIsNotNull(nameof(ownerProduct));
        childProduct.VerifyArgumentIsNotNull(nameof(childProduct));

        IExchangeProductInstance instance = ownerProduct.NewProductInstance(childProduct);
        Register(instance, sourceObject);
        return instance;
    }

    /// <inheritdoc />
    public object? GetSourceObject(IReadOnlyExchangePropertyContainer container)
    {
        container.VerifyArgumentIsNotNull(nameof(container));
        // Returns null for any container that was never registered, rather than throwing.
        return _sourceObjects.GetValueOrDefault(container);
    }

    /// <summary>
    /// Регистрирует соответствие контейнера свойств исходному объекту проекта.
    /// </summary>
    /// <param name="container">Контейнер свойств.</param>
    /// <param name="sourceObject">Исходный объект проекта.</param>
    /// <exception cref="System.InvalidOperationException">Выбрасывается, если контейнер уже зарегистрирован.</exception>
    private void Register(IExchangePropertyContainer container, object sourceObject)
    {
        if (sourceObject is null)
        {
            return;
        }

        // TryAdd refuses a key that is already present. Throwing here stops one container from
        // being silently mapped to a second source object.
        if (!_sourceObjects.TryAdd(container.AsReadOnly(), sourceObject))
        {
            throw new InvalidOperationException("Object already registered in ProductRegistry.");
        }
    }
}
