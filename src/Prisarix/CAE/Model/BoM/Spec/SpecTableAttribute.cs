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

    /// <param name="text">Table caption.</param>
    /// <param name="category">Group of tables the table is listed under.</param>
    public SpecTableAttribute(object text, object category)
      : this() {
      Text = text;
      Category = category;
    }
  }
}
