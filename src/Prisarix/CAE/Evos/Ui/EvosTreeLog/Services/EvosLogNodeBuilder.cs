/*
 * Assembles TreeLogNode instances for exchange property containers, combining header text and
 * property lists from the property presenter with button actions from the action provider. Item
 * nodes always carry a header and the key and ordinary properties, while model id and exportable
 * properties are fetched only on request. Group root nodes carry only a header and get no actions.
 * The validation error node builders call these methods to form their trees.
 */
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using System.Linq;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services
{
    [Component]
    public class EvosLogNodeBuilder : IEvosLogNodeBuilder
    {
        private readonly IEvosUiPropertyPresenter _uiPropertyPresenter;
        private readonly IEvosLogActionProvider _actionProvider;

        public EvosLogNodeBuilder([NotNull] IEvosUiPropertyPresenter uiPropertyPresenter,
            [NotNull] IEvosLogActionProvider actionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(uiPropertyPresenter, nameof(uiPropertyPresenter));
            Guard.ThrowIf.Argument.IsNull(actionProvider, nameof(actionProvider));

            _uiPropertyPresenter = uiPropertyPresenter;
            _actionProvider = actionProvider;
        }

        /// <summary>
        /// Every item node is created at the INF output level whatever the arguments are. Actions
        /// are attached last, once the node and its view model exist.
        /// </summary>
        public TreeLogNode CreateItemNode([NotNull]IReadOnlyExchangePropertyContainer item,
            [NotNull] IPublishContext publishContext, string? customHeader,
            int? index, bool isInstance, bool fetchModelId, bool fetchExportableProps, bool isExpanded, bool forceHasEvosErrors = false)
        {
            Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            var header = _uiPropertyPresenter.GetObjectHeader(item, publishContext, index, isInstance);
            var evosProperties = _uiPropertyPresenter.GetEvosProperties(item);
            var modelName = fetchModelId ? _uiPropertyPresenter.GetModelId(item) : null;
            var exportableProperties =
                fetchExportableProps ? _uiPropertyPresenter.GetExportableProperties(item, publishContext) : null;
            // The node is marked as having errors when this is forced or when any key property is
            // empty. Example: a container with no key properties gets one placeholder key entry
            // from the presenter with IsEmpty set, so this evaluates to true.
            var hasEmptyKeyProperty = forceHasEvosErrors || evosProperties.Any(p => p != null && p.IsKey && p.IsEmpty);

            var node = new TreeLogNode(
                new PropertyContainerViewModel(item, customHeader, header, modelName, OutputLevel.INF, exportableProperties,
                    null, evosProperties, hasEmptyKeyProperty))
            {
                IsExpanded = isExpanded
            };

            _actionProvider.AddButtonActions(node, item, publishContext);

            return node;
        }

        /// <summary>
        /// The item is shown with its model id and exportable properties; a group is an instance's
        /// node and opens expanded.
        /// </summary>
        public TreeLogNode CreateItemNode([NotNull] IReadOnlyExchangePropertyContainer item,
            [NotNull] IPublishContext publishContext, string? customHeader, bool isGroup = false)
        {
            // Delegates with no index and forceHasEvosErrors left false, letting isGroup drive
            // both the instance prefix and the expansion.
            return CreateItemNode(item, publishContext, customHeader, null, isGroup, true, true, isGroup);
        }

        /// <summary>
        /// Needs no publish context, because it neither builds a header from the source object nor
        /// attaches actions. The given header fills the custom header slot, and every property list
        /// stays null.
        /// </summary>
        public TreeLogNode CreateGroupRootNode([NotNull] IReadOnlyExchangePropertyContainer groupKeyItem, string header,
            bool isExpanded)
        {
            Guard.ThrowIf.Argument.IsNull(header, nameof(header));
            Guard.ThrowIf.Argument.IsNull(groupKeyItem, nameof(groupKeyItem));
            
            return new TreeLogNode(new PropertyContainerViewModel(groupKeyItem, header, null, null, OutputLevel.INF,
                null, null, null, false))
            {
                IsExpanded = isExpanded
            };
        }
    }
}
