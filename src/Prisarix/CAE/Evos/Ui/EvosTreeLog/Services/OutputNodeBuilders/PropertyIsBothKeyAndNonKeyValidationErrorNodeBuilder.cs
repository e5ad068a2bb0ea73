/*
 * Reports a PropertyIsBothKeyAndNonKeyForAssemblyWithInstances validation error as a node for the
 * error's container. The node's title lists one line per property that appears in both the key and
 * the non-key property sets. GetConflictingProperties finds those properties. BuildMessage formats
 * each one with both of its values, and GetContainerLabel adds a localized word saying whether the
 * container is an instance or a product. Build joins the lines and marks the node as a group only
 * for instances. Build returns null when the error has no container.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.CAE.Evos.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    /// <summary>
    /// Билдер узла составного БДС, у которого отдельное свойство группы одновременно ключевое и неключевое.
    /// </summary>
    [Component]
    public sealed class PropertyIsBothKeyAndNonKeyValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Creates the item node that holds the joined messages.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="PropertyIsBothKeyAndNonKeyValidationErrorNodeBuilder"/>.
        public PropertyIsBothKeyAndNonKeyValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind =>
            ExchangeModelValidationErrorKind.PropertyIsBothKeyAndNonKeyForAssemblyWithInstances;

        /// <inheritdoc cref="IValidationErrorNodeBuilder"/>
        public TreeLogNode? Build(
            ExchangeModelValidationError error,
            OutputLevel level,
            Db.Evos.Interface.IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error);
            Guard.ThrowIf.Argument.IsNull(context);

            var container = error.Container;

            if (container is null)
            {
                // Without a container there are no property sets to compare, so null is returned.
                return default;
            }

            // An exchange product instance gets the instance label and a group node; any other
            // container gets the product label and a plain node.
            var isInstance = container is IReadOnlyExchangeProductInstance;

            // The query is lazy and is enumerated once, inside string.Join below.
            var itemDescriptions = GetConflictingProperties(container).Select(
                description => BuildMessage(container, description, GetContainerLabel(isInstance)));

            // Messages are separated by newlines; when nothing conflicts, the joined title is an
            // empty string.
            return _logNodeBuilder.CreateItemNode(
                container, context, string.Join("\n", itemDescriptions), isGroup: isInstance);
        }

        private static string BuildMessage(
            IReadOnlyExchangePropertyContainer container,
            IExchangePropertyDescription description,
            string containerLabel)
        {
            // Both indexers find an entry, because GetConflictingProperties only yields
            // descriptions present in both sets. A null entry or a null Value prints as empty
            // quotes in the message.
            object? keyValue = container.KeyProperties.Values[description]?.Value;
            object? nonKeyValue = container.Properties.Values[description]?.Value;

            // Concatenates localized fragments with the property name, its family name, its C#
            // type name, the container label and the two values in quotes.
            return $"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.Свойство)} '{description.Name}' " +
                   $"('{description.FamilyDescription.Name}',: '{description.PropertyType.GetCSharpTypeName()}') " +
                   $"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.НайденоОдновременноВКлючевыхИНеключевыхСвойствахУ)} {containerLabel}. " +
                   $"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.ЗначениеВКлючевыхСвойствах)}: '{keyValue}', " +
                   $"{LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.ЗначениеВНеключевыхСвойствах)}: '{nonKeyValue}'.";
        }

        private static IEnumerable<IExchangePropertyDescription> GetConflictingProperties(
            IReadOnlyExchangePropertyContainer container)
        {
            // Takes each non-null key-property description that also appears among the non-key
            // properties; with key {A, B} and non-key {B, C}, only B is returned.
            return container.KeyProperties.Values.Keys.Where(
                description => description is not null && container.Properties.Values.ContainsKey(description));
        }

        private static string GetContainerLabel(bool isInstance)
        {
            // Only the instance or product wording changes between the two cases; the rest of the
            // message stays the same.
            return isInstance
                ? LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.Инстанса)
                : LocalizationManagerExtension.GetLocalizedString(GalmeriaEvosToolsLocalizationDictionary.Продукта);
        }
    }
}
