/*
 * Serializable CableDic pattern item that adds nothing to PatternTableItem.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
  [ItemSerializable]
  public class CableDicPatternTableItem : PatternTableItem
  {
  }
}
