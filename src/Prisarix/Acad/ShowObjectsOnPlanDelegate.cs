using System.Collections.Generic;
namespace Prisarix.Acad
{
  /// <summary>
  /// Делегат отображения объектов на плане
  /// </summary>
  public delegate void ShowObjectsOnPlanDelegate(IEnumerable<IAcadNode> objects);
}
