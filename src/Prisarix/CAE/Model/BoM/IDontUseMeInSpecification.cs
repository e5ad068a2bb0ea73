namespace Prisarix.CAE.Model.BoM {
  /// <summary>
  /// Lets an object opt out of the specification.
  /// </summary>
  public interface IDontUseMeInSpecification {
    bool DontUseMe { get; set; }

    /// <summary> Связан ли этот объект по идентификатору с моделью </summary>
    bool IsDoCheckOnDbRef { get; }
  }
}
