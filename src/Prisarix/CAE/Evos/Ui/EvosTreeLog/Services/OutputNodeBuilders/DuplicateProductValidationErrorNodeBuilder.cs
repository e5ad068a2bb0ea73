/*
 * Builds the tree log entry for a validation error about database objects that share the same set
 * of key properties. The error's container only provides a bare group root node that carries the
 * header, and the related containers appear beneath it as numbered children.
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
    public sealed class DuplicateProductValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        public DuplicateProductValidationErrorNodeBuilder([NotNull] IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));

            _logNodeBuilder = logNodeBuilder;
        }

        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.DuplicatedProducts;

        public TreeLogNode Build(ExchangeModelValidationError error, OutputLevel level, IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            // A missing container yields no node.
            if (error.Container == null)
            {
                return null;
            }

            var header =
                $"{GalmeriaEvosToolsLocalizationDictionary.ОбнаруженыОбъектыБд.GetLocalizedString()} ({error.RelatedContainers.Count}) {GalmeriaEvosToolsLocalizationDictionary.ССовпадающимНаборомКлючевыхСвойств.GetLocalizedString()}";

            // The root has no actions and no property lists; the duplicated objects themselves are
            // shown as its children.
            var node = _logNodeBuilder.CreateGroupRootNode(error.Container, header, false);

            var i = 1;
            foreach (var childItem in error.RelatedContainers)
            {
                if (childItem == null)
                    continue;

                // Children are numbered from 1, skipping nulls, and use the database-object prefix
                // unless their source object is an EvosSourceObjectInfo. Each child carries both a
                // model id and exportable properties.
                var childNode =
                    _logNodeBuilder.CreateItemNode(childItem, context, null, i++, false, true, true, false);

                node.Children.Add(childNode);
            }

            return node;
        }
    }
}
