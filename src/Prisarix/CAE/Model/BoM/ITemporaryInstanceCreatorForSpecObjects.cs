namespace Prisarix.CAE.Model.BoM {
  /// <summary>Используется для хранения объектов. Создает объект, размер от него не зависит</summary>
  public interface ITemporaryInstanceCreatorForSpecObjects {
    /// <summary>
    /// Creates a stand-alone instance of the given type.
    /// </summary>
    object CreateInstance(System.Type objType);
  }
}
