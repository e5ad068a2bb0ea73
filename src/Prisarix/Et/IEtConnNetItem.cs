/*
 * Holds one net node that can be set as the item's object.
 */
namespace Prisarix.Et;

using Prisarix.Common.Nets;

public interface IEtConnNetItem
{
   INode ItemObject
   {
      get;
      set;
   }
}
