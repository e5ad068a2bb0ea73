using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories;

/// <summary>
/// Фабрика графических фигур EBim.
/// </summary>
/// <typeparam name="TSource"> Тип представления объекта AutoCAD. </typeparam>
/// <typeparam name="TResult"> Результирующий тип графической фигуры EBim. </typeparam>
public interface IEBimGraphicFactory<in TSource, out TResult>
    where TSource : IViewPart
    where TResult : IEBimGraphic
{
    /// <summary>
    /// Создать графическую фигуру EBim.
    /// </summary>
    /// <param name="viewPart"> Часть объекта AutoCAD. </param>
    /// <param name="layerColor"> Цвет, заданный на уровне слоя. </param>
    TResult? Create(TSource viewPart, Color layerColor);
}
