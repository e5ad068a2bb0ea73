/*
 * Turns exchange property containers into display text and property view models for the tree log.
 * A header combines a prefix chosen by the kind of source object, an optional index, and a name
 * resolved through a fallback chain: attribute text, then database openers, then the type name.
 * Key properties are listed before ordinary ones, and only key entries can be marked empty, which
 * the node builder uses to flag errors. Exportable properties come from the publish context's
 * property cache for the resolved source object.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Utils;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Evos.Api.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services
{
    [Component]
    public class EvosUiPropertyPresenter : IEvosUiPropertyPresenter
    {
        private readonly IEnumerable<IDbObjectOpener> _dbObjectOpeners;

        public EvosUiPropertyPresenter([NotNull]IEnumerable<IDbObjectOpener> dbObjectOpeners)
        {
            Guard.ThrowIf.Argument.IsNull(dbObjectOpeners, nameof(dbObjectOpeners));

            // OrderBy is deferred, so the sort by ascending Priority is applied again each time
            // the sequence is enumerated. The first opener that accepts an object is therefore the
            // one with the lowest Priority among those that do.
            _dbObjectOpeners = dbObjectOpeners.OrderBy(x => x.Priority);
        }

        public string? GetModelId([NotNull] IReadOnlyExchangePropertyContainer container)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));

            // Only existing products have an id; any other container yields null, the same value
            // the node builder uses when model ids are not requested.
            if (container is IReadOnlyExistingExchangeProduct product)
                return product.ProductId.SerializedValue;

            return null;
        }

        [NotNull]
        public string GetObjectHeader([NotNull] IReadOnlyExchangePropertyContainer container,
            [NotNull] IPublishContext publishContext, int? index, bool isInstance)
        {
            Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));

            var sourceObj = publishContext.ProductRegistry.GetSourceObject(container);

            var prefix = GetPrefix(sourceObj, isInstance);
            var sourceObjText = GetSourceObjectText(sourceObj);
            // Example: index 3 gives "<prefix> #3: <text>", and no index gives "<prefix>: <text>".
            var indexStr = index.HasValue ? $" #{index}" : string.Empty;

            return $"{prefix}{indexStr}: {sourceObjText}";
        }

        private string GetPrefix(object? sourceObj, bool isInstance)
        {
            // An EvosSourceObjectInfo takes this prefix regardless of isInstance, while a null
            // source object falls through to the isInstance check.
            if (sourceObj is EvosSourceObjectInfo)
                return GalmeriaEvosToolsLocalizationDictionary.Объект.GetLocalizedString();

            if (!isInstance)
                return GalmeriaEvosToolsLocalizationDictionary.ОбъектБд.GetLocalizedString();

            return GalmeriaEvosToolsLocalizationDictionary.ОбъектПлана.GetLocalizedString();
        }

        [NotNull]
        private string GetSourceObjectText(object? sourceObj)
        {
            if (sourceObj == null)
                return GalmeriaEvosToolsLocalizationDictionary.НеизвестныйТип.GetLocalizedString();

            if (sourceObj is EvosSourceObjectInfo evosObjectInfo)
                return evosObjectInfo.Text;

            var objType = sourceObj.GetType();

            // Only an ItemAttribute with non-empty Text counts, and inherited attributes are
            // searched too. Its localized text takes precedence over the opener and type-name
            // fallbacks.
            var evosName = objType.GetAttributeSafe<ItemAttribute>(true, a => a?.Text != null && !a.Text.ToString().Equals(string.Empty))?.Text.Localize()
                           ?? string.Empty;

            if (!string.IsNullOrEmpty(evosName))
                return evosName;

            // Openers are tried in Priority order, and only the first accepting one supplies text.
            // If that text is empty, the type name is used instead.
            foreach (var opener in _dbObjectOpeners)
            {
                if (opener.CanShow(sourceObj))
                {
                    evosName = opener.GetObjectText(sourceObj);
                    break;
                }
            }

            if (string.IsNullOrEmpty(evosName))
            {
                return objType.GetCSharpTypeName();
            }

            return evosName;
        }

        [NotNull]
        public List<ExportablePropertyViewModel> GetExportableProperties(
            [NotNull] IReadOnlyExchangePropertyContainer propertyContainer, [NotNull] IPublishContext publishContext)
        {
            Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
            Guard.ThrowIf.Argument.IsNull(propertyContainer, nameof(propertyContainer));

            var props = new List<ExportablePropertyViewModel>();
            var sourceObj = publishContext.ProductRegistry.GetSourceObject(propertyContainer);
            if (sourceObj != null)
            {
                // Each cached value becomes one row; a missing source object leaves the list
                // empty.
                var values = publishContext.EvosPropertyCache.GetEvosPropertyValues(sourceObj, true);
                foreach (var item in values)
                {
                    var readablePresentationValue = item?.Value?.GetReadablePresentation() ?? "";
                    var isEmpty = item?.IsEmpty() ?? false;
                    props.Add(new ExportablePropertyViewModel
                    {
                        Name = $"{item?.Info.Prefix} {item?.Info.Text}",
                        Value = isEmpty ? GalmeriaEvosToolsLocalizationDictionary.НеЗаполнено.GetLocalizedString() : readablePresentationValue,
                        IsEmpty = isEmpty
                    });
                }
            }

            return props;
        }

        [NotNull]
        public List<EvosPropertyViewModel> GetEvosProperties([NotNull] IReadOnlyExchangePropertyContainer propertyContainer)
        {
            Guard.ThrowIf.Argument.IsNull(propertyContainer, nameof(propertyContainer));

            var props = new List<EvosPropertyViewModel>();

            // A container without key properties gets one placeholder row marked as an empty key,
            // so callers that check for empty keys always see an error in that case.
            if (propertyContainer.KeyProperties.Values.Count == 0)
            {
                props.Add(new EvosPropertyViewModel
                {
                    Name = GalmeriaEvosToolsLocalizationDictionary.НеЗаполнено.GetLocalizedString(),
                    Value = GalmeriaEvosToolsLocalizationDictionary.НеЗаданоНиОдноКлючевоеСвойство.GetLocalizedString(),
                    IsKey = true,
                    IsEmpty = true
                });
            }
            else
            {
                foreach (var keyValue in propertyContainer.KeyProperties.Values)
                {
                    var propValue = keyValue.Value?.Value;
                    // Emptiness is decided by EvosPropertyValue.IsValueEmpty on the inner value; a
                    // missing value object passes null to it.
                    var isEmpty = EvosPropertyValue.IsValueEmpty(propValue);
                    props.Add(new EvosPropertyViewModel
                    {
                        Name = keyValue.Key.GetReadablePresentation(),
                        Value = propValue,
                        IsKey = true,
                        IsEmpty = isEmpty
                    });
                }
            }

            // Ordinary properties are appended after the key rows and are never marked empty,
            // whatever their value.
            foreach (var keyValue in propertyContainer.Properties.Values)
            {
                props.Add(new EvosPropertyViewModel
                {
                    Name = keyValue.Key.GetReadablePresentation(),
                    Value = keyValue.Value?.Value,
                    IsKey = false,
                    IsEmpty = false,
                });
            }

            return props;
        }
    }
}
