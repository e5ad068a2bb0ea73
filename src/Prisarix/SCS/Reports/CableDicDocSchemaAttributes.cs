/*
 * Attribute and item types that the three cable dictionary schemas register. The table attribute
 * names CableDicPatternTableItem as its pattern table item type. The field attribute adds nothing
 * to ItemAttribute.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Reflection;
using Prisarix.CAE.Report;

namespace Prisarix.SCS.Reports
{
  public class CableDicTableAttribute : DocSchemaTableAttribute
  {
    public CableDicTableAttribute()
    {
      PatternTableItemType = typeof(CableDicPatternTableItem);
    }
  }

  [ItemSerializable]
  public class CableDicPatternTableItem : PatternTableItem
  {
    public CableDicPatternTableItem() : base()
    {
    }
  }

  public class CableDicFieldAttribute : ItemAttribute
  {
    public CableDicFieldAttribute()
    {
    }
  }
}
