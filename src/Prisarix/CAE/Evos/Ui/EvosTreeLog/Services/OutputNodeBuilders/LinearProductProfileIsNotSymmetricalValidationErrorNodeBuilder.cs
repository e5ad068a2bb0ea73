/*
 * Reports a LinearProductProfileIsNotSymmetrical validation error as one item node for the error's
 * container, with a localized title and no children. ValidationErrorOutputNodeBuilder picks it by
 * Kind, and it returns null when the error has no container.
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
    /// Билдер узла для инстанса линейного объекта, чьё сечение не симметрично на входе и выходе.
    /// </summary>
    [Component]
    public sealed class LinearProductProfileIsNotSymmetricalValidationErrorNodeBuilder
        : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Creates the tree node from the container, the context and the title.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="LinearProductProfileIsNotSymmetricalValidationErrorNodeBuilder"/>.
        public LinearProductProfileIsNotSymmetricalValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind =>
            ExchangeModelValidationErrorKind.LinearProductProfileIsNotSymmetrical;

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
                // An error with no container gives null rather than an empty node.
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.СечениеЛинейногоОбъектаНаВходеИВыходеРазное);

            // A single node without children or the isGroup flag; related containers are not
            // listed.
            return _logNodeBuilder.CreateItemNode(container, context, title);
        }
    }
}
