using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур
  /// </summary>
  public interface IAcadContour : IAreaContour, IAcadNode, INotifyPropertyChanged
  {
    /// <summary>
    /// Да, если видимы номер контура
    /// </summary>
    bool IsCircleNote { get; set; }
    
    /// <summary>
    /// Размер круглого примечания
    /// </summary>
    double CircleSize { get; set; }
    
    /// <summary>
    /// Размер текста номера на контуре
    /// </summary>
    double TextSize { get; set; }
    
    /// <summary>
    /// Да, если видимы прямоугольники в углах контура
    /// </summary>
    bool IsRectOnPlan { get; set; }

    /// <summary>
    /// Да, если контур задан по часовой стрелке
    /// </summary>
    bool IsClockwise { get; }

    /// <summary>
    /// Позиция номера контура
    /// </summary>
    Point3d CirclePos { get; set; }

    /// <summary>
    /// Имена прямоугольников контура
    /// </summary>
    List<string> CountourRectArray { get; }

    /// <summary>
    /// Добавление точки по указанному индексу
    /// </summary>
    void AddVertex(int index, Point3d pos);
    
    /// <summary>
    /// Удаление точки по индексу
    /// </summary>
    /// <param name="index">Индекс точки</param>
    void RemoveVertex(int index);

    /// <summary>
    /// Удаление прямоугольника по индексу
    /// </summary>
    void RemRect(int remIndex);

    /// <summary>
    /// Удаление прямоугольников контура
    /// </summary>
    void RemRects();

    /// <summary>
    /// Добавление прямоугольника
    /// </summary>
    ErrCode AddRect(List<Point3d> points, string name);

    /// <summary>
    /// Установка имени для прямоугольника
    /// </summary>
    void SetRectName(int index, string name);

    /// <summary>
    /// Возвращает прямоугольник контура по индексу (без индекса - первый)
    /// </summary>
    AcadContour.AcadCountourRect GetContourRect(int index = 0);

    /// <summary>
    /// Установка вершин контура
    /// </summary>
    void SetVertexArray(IReadOnlyList<Point3d> contourPnts);
  }
}
