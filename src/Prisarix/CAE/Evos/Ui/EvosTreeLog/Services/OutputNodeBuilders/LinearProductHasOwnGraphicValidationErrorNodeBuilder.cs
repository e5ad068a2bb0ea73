/*
 * Reports a LinearProductHasOwnGraphic validation error as a single item node for the error's
 * container, titled with a localized message. The Kind property lets
 * ValidationErrorOutputNodeBuilder pick this class for that error kind.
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
    /// Билдер узла для инстанса линейного объекта, несущего собственную графику.
    /// </summary>
    [Component]
    public sealed class LinearProductHasOwnGraphicValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Creates the actual tree node from the container, the publish context and the title.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="LinearProductHasOwnGraphicValidationErrorNodeBuilder"/>.
        public LinearProductHasOwnGraphicValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.LinearProductHasOwnGraphic;

        /// <inheritdoc cref="IValidationErrorNodeBuilder"/>
        public TreeLogNode? Build(
            ExchangeModelValidationError error,
            OutputLevel level,
            Db.Evos.Interface.IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error);
            Guard.ThrowIf.Argument.IsNull(context);

            var container = error.Container;

            // An error without a container yields null, so no node is produced for it.
            if (container is null)
            {
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.ЛинейныйОбъектНесётСобственнуюГрафику);

            // A plain item node with no children; the related containers of the error are not
            // shown.
            return _logNodeBuilder.CreateItemNode(container, context, title);
        }
    }
}
