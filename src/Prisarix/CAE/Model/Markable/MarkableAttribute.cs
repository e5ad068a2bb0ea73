namespace Prisarix.CAE.Model.Markable {
  /// <summary>
  /// Marks a property as a field that can be used in a marking mask; Text is its display label.
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Property)]
  public sealed class MarkableAttribute : Prisarix.Reflection.ItemAttribute {
    /// <summary>
    /// For callers that set the label by name: <c>[Markable(Text = ...)]</c>.
    /// </summary>
    public MarkableAttribute() {
    }

    public MarkableAttribute(object text) {
      Text = text;
    }

    /// <summary>
    /// The obsolete flag is only recorded here.
    /// </summary>
    public MarkableAttribute(object text, bool obsolete) {
      Obsolete = obsolete;
      Text = text;
    }

    public bool Obsolete { get; }
  }
}
