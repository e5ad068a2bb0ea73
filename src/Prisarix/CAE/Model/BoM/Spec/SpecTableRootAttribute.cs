/*
 * Spec schema table attribute that, unlike SpecTableAttribute, assigns no PatternTableItemType.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Model.BoM.Spec {
  public class SpecTableRootAttribute : DocSchemaTableAttribute {
    public SpecTableRootAttribute()
      : base() {
    }
  }
}
