/*
 * Empty serializable pattern item that specification table attributes set as PatternTableItemType.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Model.BoM.Spec {
  [ItemSerializable]
  public sealed class SpecPatternTableItem : PatternTableItem {
  }
}
