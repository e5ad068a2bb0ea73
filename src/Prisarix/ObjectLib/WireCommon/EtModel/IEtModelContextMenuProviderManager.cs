/*
 * Picks a context menu items provider for an arbitrary object passed in.
 */
using Prisarix.CAE;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

internal interface IEtModelContextMenuProviderManager
{
    IContextMenuItemsProvider GetProvider(object obj);
}
