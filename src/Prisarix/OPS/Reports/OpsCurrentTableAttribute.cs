/*
 * Schema table attribute that sets OpsCurrentPatternTableItem as the pattern item type for current
 * tables.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Reports
{
  public class OpsCurrentTableAttribute : DocSchemaTableAttribute
  {
    public OpsCurrentTableAttribute()
    {
      PatternTableItemType = typeof(OpsCurrentPatternTableItem);
    }
  }
}
