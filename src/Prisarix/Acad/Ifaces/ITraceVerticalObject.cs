using Prisarix.Studio.Tree;

namespace Prisarix.Acad.Ifaces
{
  /// <summary>
  /// Интерфейс объекта, которий отображает вертикальные трассы и элменты вертикальных трасс 
  /// </summary>
  public interface ITraceVerticalObject : IAcadVerticalTrace, IMountingHeightProvider
  {
    /// <summary>
    /// Высота присоединения к объекту высота подключения в схеме в милиметрах
    /// </summary>
    double ConnectionHeightMm { get; }

    /// <summary>Признак конечного объекта</summary>
    bool IsLeafObject { get; }
  }
}
