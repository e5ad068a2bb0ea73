/*
 * Builds the tree log entry for a validation error about plan objects that share the same set of
 * key properties. The error's container becomes the parent node, with a header that includes the
 * number of related containers, and each related container becomes a numbered child beneath it.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    [Component]
    public sealed class DuplicateInstanceValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        public DuplicateInstanceValidationErrorNodeBuilder([NotNull] IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));

            _logNodeBuilder = logNodeBuilder;
        }

        /// <summary>
        /// Selects which validation error kind this builder handles.
        /// </summary>
        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.DuplicatedInstances;

        public TreeLogNode Build(ExchangeModelValidationError error, OutputLevel level, IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            
            var item = error.Container;
            // Without a container there is nothing to show, so null is returned instead of a node.
            if (item == null)
            {
                return null;
            }
            
            var header =
                $"{GalmeriaEvosToolsLocalizationDictionary.ОбнаруженыОбъектыПлана.GetLocalizedString()} ({error.RelatedContainers.Count}) {GalmeriaEvosToolsLocalizationDictionary.ССовпадающимНаборомКлючевыхСвойств.GetLocalizedString()}";

            // The parent gets exportable properties but no model id, and it starts collapsed.
            var node = _logNodeBuilder.CreateItemNode(item, context, header, null, false, false, true, false);

            // Numbering starts at 1 and advances only for non-null entries, while the header count
            // includes every entry. For example, three related containers with one null give
            // children #1 and #2 under a count of 3.
            var i = 1;
            foreach (var childItem in error.RelatedContainers)
            {
                if (childItem == null)
                    continue;

                // Children are shown as instances, with the plan-object prefix and no model id or
                // exportable properties.
                var childNode = _logNodeBuilder.CreateItemNode(childItem, context, null, i++, true, false, false, false);

                node.Children.Add(childNode);
            }

            return node;
        }
    }
}
