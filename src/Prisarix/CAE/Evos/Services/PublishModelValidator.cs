/*
 * Checks a publish model for conflicting, empty and duplicate properties and identifiers, and
 * writes each finding to the shared result output at Error level. ValidateAll runs five checks in
 * a fixed order. It judges success by whether the output's count of Error-level entries grew, so a
 * finding counts against success only if it appears in the detailed list as an Error entry.
 * Structured findings are wrapped in PublishModelValidationError with a kind and a grouping built
 * by the nested PropertyContainerGrouping. The key/non-key check writes a localized text message
 * instead.
 */
using System.Linq;
using Evos.Api.Model.Cds;
using Evos.Api.Model.Output;
using Evos.Api.Model.Publish;
using Evos.Api.Model.Utils;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Ui;

namespace Prisarix.CAE.Evos.Services;

public sealed class PublishModelValidator : IPublishModelValidator
{
    private readonly IResultOutput _output;
    private readonly IProductRegistry _productRegistry;
    private readonly IEvosPropertyCache _evosPropertyCache;

    public PublishModelValidator(IResultOutput resultOutput, IProductRegistry productRegistry,
        IEvosPropertyCache evosPropertyCache)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));
        Guard.ThrowIf.Argument.IsNull(productRegistry, nameof(productRegistry));
        Guard.ThrowIf.Argument.IsNull(evosPropertyCache, nameof(evosPropertyCache));
        _output = resultOutput;
        _productRegistry = productRegistry;
        _evosPropertyCache = evosPropertyCache;
    }

    public bool ValidateAll(IPublishModel model)
    {
        // Errors already in the output are counted first, so only errors added by the checks below
        // can make the result false.
        var errorCount = GetErrorCount();
        CheckForPropertiesBeingBothKeyAndNonKey(model);
        CheckForEmptyKeyProperties(model);
        CheckForDuplicateProducts(model);
        CheckForDuplicateInstances(model);
        CheckForDuplicateModelIds(model);

        return GetErrorCount() == errorCount;
    }

    private int GetErrorCount()
    {
        // Counts Error-level entries in the detailed output; ValidateAll reads it before and after
        // the checks.
        return _output.DetailedOutput.Count(t => t.Level == OutputLevel.Error);
    }

    //Проверка отсутствия значений у свойств
    public void CheckForEmptyKeyProperties(IPublishModel model)
    {
        // Products with a model id get a Warning-kind finding when KeyProperties.IsEmpty() returns
        // false. Products without one get an Empty-kind finding when any of their values is empty.
        foreach (var product in model.Products)
        {
            bool hasEmptyProps;

            if (!string.IsNullOrEmpty(product.ModelId?.SerializedValue))
            {
                if (!product.KeyProperties.IsEmpty())
                {
                    var error = new PropertyContainerGrouping(product, Enumerable.Empty<IPropertyContainer>());
                    AddError(new PublishModelValidationError(PublishModelValidationErrorKind.Warning, error));
                }
            }
            else
            {
                var sourceObject = _productRegistry.GetSourceObject(product);

                hasEmptyProps = false;
                // Without a registered source object the cached-value check is skipped, and a null
                // entry in the cached values does not count as empty.
                if (sourceObject != null)
                {
                    if (_evosPropertyCache
                        .GetEvosPropertyValues(sourceObject, true)
                        .Any(p => p?.IsEmpty() ?? false))
                    {
                        hasEmptyProps = true;
                    }
                }

                // A product with no key values at all is flagged, even if every cached value is
                // set.
                if (product.KeyProperties.Values.Count == 0)
                {
                    hasEmptyProps = true;
                }
                else
                {
                    foreach (var item in product.KeyProperties.Values)
                    {
                        // The first empty key value is enough, so the loop stops there.
                        if (EvosPropertyValue.IsValueEmpty(item.Value?.Value))
                        {
                            hasEmptyProps = true;
                            break;
                        }
                    }
                }

                if (hasEmptyProps)
                {
                    var error = new PropertyContainerGrouping(product, Enumerable.Empty<IPropertyContainer>());
                    AddError(new PublishModelValidationError(PublishModelValidationErrorKind.Empty, error));
                }
            }
        }
    }

    //Поиск однотипных обьектов внутри проекта
    public void CheckForDuplicateProducts(IPublishModel model)
    {
        var comparer = new PropertyContainerEqualityComparer();
        // Only products without a model id take part. Each group of two or more that the comparer
        // judges equal becomes one Equal finding, with the group itself as its content; for
        // example, three equal products give one finding with three elements.
        foreach (var group in model.Products
                     .Where(p => string.IsNullOrEmpty(p.ModelId?.SerializedValue))
                     .GroupBy(p => (IPropertyContainer)p, comparer)
                     .Where(g => g.Count() > 1))
        {
            AddError(new PublishModelValidationError(PublishModelValidationErrorKind.Equal, group));
        }
    }

    public void CheckForDuplicateInstances(IPublishModel model)
    {
        var comparer = new PropertyContainerEqualityComparer();
        foreach (var product in model.Products)
        {
            // Instances are compared only within their own product, so equal instances under
            // different products go unreported; each group's key is the owning product.
            foreach (var group in product.ProductInstances
                         .GroupBy(i => (IPropertyContainer)i, comparer)
                         .Where(g => g.Count() > 1))
            {
                var error = new PropertyContainerGrouping(product, group);
                AddError(new PublishModelValidationError(PublishModelValidationErrorKind.EqualInstance, error));
            }
        }
    }

    public void CheckForDuplicateModelIds(IPublishModel model)
    {
        // Groups products by the serialized text of a non-empty model id. The first product of
        // each duplicate group becomes the key, and the whole group, including that product,
        // becomes the elements.
        foreach (var group in model.Products
                     .Where(p => !string.IsNullOrEmpty(p.ModelId?.SerializedValue))
                     .GroupBy(p => p.ModelId.SerializedValue)
                     .Where(g => g.Count() > 1))
        {
            var error = new PropertyContainerGrouping(group.First(), group);
            AddError(new PublishModelValidationError(PublishModelValidationErrorKind.EqualProductModelId, error));
        }
    }

    // Проверка объкта на то чтоб свойство не присутсвовало и в ключевых и неключевых свойствах одновременно
    public void CheckForPropertiesBeingBothKeyAndNonKey(IPublishModel model)
    {
        void ValidateContainer(IPropertyContainer container, string label)
        {
            // Every property key present in both the KeyProperties and Properties dictionaries of
            // one container is reported, with both values and the container.
            foreach (var current in container.KeyProperties.Values.Keys
                         .Intersect(container.Properties.Values.Keys))
            {
                object keys = container.KeyProperties.Values[current].Value;
                object values = container.Properties.Values[current].Value;
                var message =
                    $"{GalmeriaEvosToolsLocalizationDictionary.Свойство.GetLocalizedString()} '{current?.Name}' ('{current?.FamilyDescription.Name}',: '{current?.PropertyType.GetCSharpTypeName()}') {GalmeriaEvosToolsLocalizationDictionary.НайденоОдновременноВКлючевыхИНеключевыхСвойствахУ.GetLocalizedString()} {label}. {GalmeriaEvosToolsLocalizationDictionary.ЗначениеВКлючевыхСвойствах.GetLocalizedString()}: '{keys}', {GalmeriaEvosToolsLocalizationDictionary.ЗначениеВНеключевыхСвойствах.GetLocalizedString()}: '{values}'. {GalmeriaEvosToolsLocalizationDictionary.Объект.GetLocalizedString()}\n: {container}";
                // Written as plain text rather than through AddError, yet it is still counted in
                // ValidateAll's error total.
                _output.ToOutput(message, OutputLevel.Error);
            }
        }

        // Each product is checked first, then each of its instances, each with its own label.
        foreach (var product in model.Products)
        {
            ValidateContainer(product, GalmeriaEvosToolsLocalizationDictionary.Продукта.GetLocalizedString());
            foreach (var instance in product.ProductInstances)
            {
                ValidateContainer(instance, GalmeriaEvosToolsLocalizationDictionary.Инстанса.GetLocalizedString());
            }
        }
    }

    private void AddError(PublishModelValidationError error)
    {
        // Every structured finding goes out at Error level, including those of kind Warning.
        _output.ToOutput(error, OutputLevel.Error);
    }

    /// <summary>
    /// Minimal IGrouping that pairs a chosen key container with any element sequence. The sequence
    /// is kept as given and enumerated on each GetEnumerator call, so an empty sequence gives a key
    /// with no elements.
    /// </summary>
    private sealed class PropertyContainerGrouping : IGrouping<IPropertyContainer, IPropertyContainer>
    {
        private readonly System.Collections.Generic.IEnumerable<IPropertyContainer> _elements;

        public IPropertyContainer Key { get; }

        public PropertyContainerGrouping(IPropertyContainer key, System.Collections.Generic.IEnumerable<IPropertyContainer> elements)
        {
            Key = key;
            _elements = elements;
        }

        public System.Collections.Generic.IEnumerator<IPropertyContainer> GetEnumerator() => _elements.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
