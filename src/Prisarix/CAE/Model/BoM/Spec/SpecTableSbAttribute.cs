/*
 * Parameterless spec table attribute that, like SpecTableAttribute, sets SpecPatternTableItem as
 * its pattern item type.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Model.BoM.Spec {
  public sealed class SpecTableSbAttribute : DocSchemaTableAttribute {
    public SpecTableSbAttribute()
      : base() {
      PatternTableItemType = typeof(SpecPatternTableItem);
    }
  }
}
