/*
 * Declares a contract for adding button actions to a log tree node, given the item's read-only
 * property container and its publish context.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Evos.Api.Model;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces
{
    public interface IEvosLogActionProvider
    {
        void AddButtonActions(
                        TreeLogNode node, 
                        IReadOnlyExchangePropertyContainer propertyContainer, 
                        IPublishContext publishContext
            );
    }
}
