/*
 * Builds a single tree log node for a validation error where the key properties contain a property
 * from an excluded family.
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
    public sealed class ExcludedFamilyInKeyPropertiesValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        public ExcludedFamilyInKeyPropertiesValidationErrorNodeBuilder([NotNull] IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder, nameof(logNodeBuilder));

            _logNodeBuilder = logNodeBuilder;
        }

        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.ExcludedFamilyInKeyProperties;

        public TreeLogNode Build(ExchangeModelValidationError error, OutputLevel level, IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            var item = error.Container;
            // Without a container there is no node to build.
            if (item == null)
            {
                return null;
            }

            string header = GalmeriaEvosToolsLocalizationDictionary.КлючевыеСвойстваСодержатСвойствоИзИсключенногоСемейства.GetLocalizedString();

            // forceHasEvosErrors is true, so the node is flagged even when every key property is
            // filled. It opens expanded, with exportable properties and no model id.
            return _logNodeBuilder.CreateItemNode(item, context, header, null, false, false, true, true, true);
        }
    }
}
