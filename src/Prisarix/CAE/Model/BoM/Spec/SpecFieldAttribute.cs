using Prisarix.Reflection;

namespace Prisarix.CAE.Model.BoM.Spec {
  /// <summary>
  /// Marks a property as a column in the bill of materials, as SpecCount does.
  /// </summary>
  public sealed class SpecFieldAttribute : ItemAttribute {
    public SpecFieldAttribute() {
    }

    /// <param name="text">Column caption: a string or a member of a localization dictionary.</param>
    public SpecFieldAttribute(object text) {
      Text = text;
    }
  }
}
