using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;

/// <summary>
/// Строит [ItemTree]-узлы в окне Evos-лога
/// </summary>
public interface IEvosLogNodeBuilder
{
    /// <summary>
    /// Builds one item node; index and isInstance shape the header, the fetch flags control whether
    /// the model id and exportable properties are read, and forceHasEvosErrors defaults to false.
    /// </summary>
    TreeLogNode CreateItemNode(
        IReadOnlyExchangePropertyContainer item,
        IPublishContext publishContext,
        string customHeader,
        int? index,
        bool isInstance,
        bool fetchModelId,
        bool fetchExportableProps,
        bool isExpanded,
        bool forceHasEvosErrors = false);

    /// <summary>
    /// Builds the node of one checked item under the caller's title. A group node is the item of a
    /// plan instance: it opens expanded, so the related items added below it show at once.
    /// </summary>
    TreeLogNode CreateItemNode(
        IReadOnlyExchangePropertyContainer item,
        IPublishContext publishContext,
        string customHeader,
        bool isGroup = false);
    
    /// <summary>
    /// Builds the root node of a group, keyed by one item of that group.
    /// </summary>
    TreeLogNode CreateGroupRootNode(IReadOnlyExchangePropertyContainer groupKeyItem, string header, bool isExpanded);
}
