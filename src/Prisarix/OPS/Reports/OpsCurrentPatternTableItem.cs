/*
 * Serializable pattern item for current tables that adds nothing to PatternTableItem.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  [ItemSerializable]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsCurrentPatternTableItem : PatternTableItem
  {
  }
}
