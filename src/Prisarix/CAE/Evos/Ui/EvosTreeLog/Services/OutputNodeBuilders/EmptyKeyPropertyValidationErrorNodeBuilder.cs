using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    /// <summary>
    /// Билдер узла для нового объекта БДС с незаполненными ключевыми свойствами.
    /// </summary>
    [Component]
    public sealed class EmptyKeyPropertyValidationErrorNodeBuilder : IValidationErrorNodeBuilder
    {
        private readonly IEvosLogNodeBuilder _logNodeBuilder;

        /// <inheritdoc cref="EmptyKeyPropertyValidationErrorNodeBuilder"/>.
        public EmptyKeyPropertyValidationErrorNodeBuilder(IEvosLogNodeBuilder logNodeBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(logNodeBuilder);

            _logNodeBuilder = logNodeBuilder;
        }

        /// <inheritdoc cref="IValidationErrorNodeBuilder.Kind"/>
        public ExchangeModelValidationErrorKind Kind => ExchangeModelValidationErrorKind.EmptyKeyProperty;

        /// <inheritdoc cref="IValidationErrorNodeBuilder"/>
        public TreeLogNode? Build(
            ExchangeModelValidationError error,
            OutputLevel level,
            Db.Evos.Interface.IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(error);
            Guard.ThrowIf.Argument.IsNull(context);

            var container = error.Container;

            // Without a container this error produces no node.
            if (container is null)
            {
                return default;
            }

            var title = LocalizationManagerExtension.GetLocalizedString(
                GalmeriaEvosToolsLocalizationDictionary.ИмеютсяНезаполненныеКлючевыеСвойства);

            // The exportable properties are read and the node opens expanded, so the empty key
            // properties show under it.
            return _logNodeBuilder.CreateItemNode(container, context, title, null, false, false, true, true);
        }
    }
}
