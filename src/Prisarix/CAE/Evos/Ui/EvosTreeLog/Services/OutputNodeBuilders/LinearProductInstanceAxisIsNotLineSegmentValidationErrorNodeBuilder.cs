/*
 * Reports a LinearProductInstanceAxisIsNotLineSegment validation error as a group node for the
 * error's container, with one numbered child for each non-null related container.
 * ValidationErrorOutputNodeBuilder routes errors of this Kind here. Build returns null when the
 * error has no container.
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
    /// Билдер узла для инстанса линейного объекта, чья ось не является сегментом линии.
    /// </summary>
    [Component]
    public sealed class LinearProductInstanceAxisIsNotLineSegmentValidationErrorNodeBuilder
        : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Builds both the group node and each of its child nodes.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="LinearProductInstanceAxisIsNotLineSegmentValidationErrorNodeBuilder"/>.
        public LinearProductInstanceAxisIsNotLineSegmentValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind =>
            ExchangeModelValidationErrorKind.LinearProductInstanceAxisIsNotLineSegment;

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
                // Without a main container there is nothing to anchor the group, so no node is
                // returned.
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.ОсьУчасткаТрассыНеОтрезок);

            // isGroup is set so the node can hold the related containers added below.
            var node = _logNodeBuilder.CreateItemNode(container, context, title, isGroup: true);

            // Child numbering starts at 1 and only advances for containers that are actually
            // added.
            var i = 1;

            foreach (var relatedContainer in error.RelatedContainers)
            {
                // Null entries are skipped without using a number, so [A, null, B] gives A number
                // 1 and B number 2.
                if (relatedContainer is null)
                {
                    continue;
                }

                // Children have a null title, the running index and five false flags; the
                // post-increment hands out the current number and then advances it.
                node.Children.Add(
                    _logNodeBuilder.CreateItemNode(relatedContainer, context, null, i++, false, false, false, false, false));
            }

            return node;
        }
    }
}
