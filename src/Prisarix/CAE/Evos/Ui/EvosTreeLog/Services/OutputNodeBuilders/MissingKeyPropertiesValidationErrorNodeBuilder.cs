/*
 * Reports a MissingKeyPropertiesForAssemblyWithInstances validation error as one item node for the
 * error's container, titled with a localized message. ValidationErrorOutputNodeBuilder selects it
 * through Kind, and Build returns null when there is no container.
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
    /// Билдер узла для составного БДС, имеющего свойства группы, не проставленные в
    /// существующих инстансах.
    /// </summary>
    [Component]
    public sealed class MissingKeyPropertiesValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Builds the item node shown for the error.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="MissingKeyPropertiesValidationErrorNodeBuilder"/>.
        public MissingKeyPropertiesValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind =>
            ExchangeModelValidationErrorKind.MissingKeyPropertiesForAssemblyWithInstances;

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
                // Without a container there is nothing to show, so null is returned.
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.ОбнаруженОбъектБдсНезаполненнымиКлючевымиСвойствами);

            // The node names only the container; the missing key properties themselves are not
            // listed.
            return _logNodeBuilder.CreateItemNode(container, context, title);
        }
    }
}
