using System;
using System.Collections.Generic;

namespace Prisarix.Acad.BuildingModel
{
  /// <summary>
  /// Интерфейс предостовляет доступ к изображениям, используемым при отображении объекта в дереве построений.
  /// </summary>
  public interface ITreeImageProvider
  {
    /// <summary>
    /// Изображения, которые используются при отображении объекта в дереве
    /// </summary>
    IEnumerable<Enum> TreeImages { get; }
  }
}
