/*
 * Reports a LinearProductInstanceOverridesSegmentProperty validation error as a group node for the
 * error's container, with a numbered child for each non-null related container. The Kind property
 * ties it to this error kind in ValidationErrorOutputNodeBuilder's lookup. An error without a
 * container produces no node.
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
    /// Билдер узла для инстанса линейного объекта, переопределяющего свойства сегмента.
    /// </summary>
    [Component]
    public sealed class LinearProductInstanceOverridesSegmentPropertyValidationErrorNodeBuilder
        : IValidationErrorNodeBuilder
    {
        /// <summary>
        /// Creates the group node and its numbered children.
        /// </summary>
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="LinearProductInstanceOverridesSegmentPropertyValidationErrorNodeBuilder"/>.
        public LinearProductInstanceOverridesSegmentPropertyValidationErrorNodeBuilder(
            IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind =>
            ExchangeModelValidationErrorKind.LinearProductInstanceOverridesSegmentProperty;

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
                // Returns null when the error carries no main container, so the caller gets no
                // node.
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.УчастокТрассыПереопределяетСвойстваСегмента);

            // A group node, so the related containers can be attached as children.
            var node = _logNodeBuilder.CreateItemNode(container, context, title, isGroup: true);

            // The index starts at 1 and counts only containers that are added.
            var i = 1;

            foreach (var relatedContainer in error.RelatedContainers)
            {
                // Null related containers are skipped and take no number, so the numbers stay
                // consecutive, for example 1, 2 for [A, null, B].
                if (relatedContainer is null)
                {
                    continue;
                }

                // Each child has no title, the current index and five false flags; i++ passes the
                // current value and then advances it.
                node.Children.Add(
                    _logNodeBuilder.CreateItemNode(relatedContainer, context, null, i++, false, false, false, false, false));
            }

            return node;
        }
    }
}
