using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Model.BoM.Spec {
  /// <summary>
  /// Binds schema tables to SpecPatternTableItem for their pattern rows.
  /// </summary>
  public class SpecTableAttribute : DocSchemaTableAttribute {
    public SpecTableAttribute()
      : base() {
      PatternTableItemType = typeof(SpecPatternTableItem);
    }
  }
}
