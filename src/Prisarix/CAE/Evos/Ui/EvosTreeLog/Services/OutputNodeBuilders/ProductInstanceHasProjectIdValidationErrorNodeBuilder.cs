/*
 * Reports a ProductInstanceHasProjectId validation error as an item node for the error's
 * container, marked as a group and titled with a localized message.
 * ValidationErrorOutputNodeBuilder picks it by Kind, and Build returns null when the error has no
 * container.
 */
using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    /// <summary>
    /// Билдер узла для инстанса, задающего идентификатор проекта.
    /// </summary>
    [Component]
    public sealed class ProductInstanceHasProjectIdValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Builds the node for the container that carries the project identifier.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="ProductInstanceHasProjectIdValidationErrorNodeBuilder"/>.
        public ProductInstanceHasProjectIdValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.ProductInstanceHasProjectId;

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
                // An error without a container produces no node.
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.ЭкземплярОбъектаЗадаётIdПроекта);

            // Marked as a group, although this method adds no children to it.
            return _logNodeBuilder.CreateItemNode(container, context, title, isGroup: true);
        }
    }
}
