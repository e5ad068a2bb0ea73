using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimTools;

/// <summary>
/// Фабрика объектов соединения сетевых объектов.
/// </summary>
public interface IEBimConnectorFactory
{
    /// <summary>
    /// Добавляет объект соединения сетевых объектов.
    /// </summary>
    /// <param name="acadObject"> Объект AutoCAD. </param>
    /// <param name="viewParts"> Фрагменты отображения объектов AutoCAD. </param>
    /// <param name="points"> Точки присоединения. </param>
    /// <param name="transformation"> Трансформация. </param>
    /// <param name="modelBuilder"> Конструктор EBim-модели. </param>
    /// <param name="modelObject"> Модель объекта AutoCAD. </param>
    void AddConnector(
        IAcadObject acadObject,
        IReadOnlyList<IViewPart> viewParts,
        IReadOnlyList<Position3D> points,
        Transformation transformation,
        EBimModelBuilder modelBuilder,
        IBuildingModelObject? modelObject);
}
