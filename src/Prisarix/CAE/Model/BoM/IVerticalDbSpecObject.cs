namespace Prisarix.CAE.Model.BoM {
  /// <summary>
  /// Объект спецификации, стоящий на вертикальной трассе (например, шкаф на стояке): сборщик
  /// спецификации трассы берёт такие дочерние объекты вертикальной трассы вместе с её сегментами.
  /// </summary>
  public interface IVerticalDbSpecObject : IDbSpecificationObject {
  }
}
