using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Графический объект на чертеже для  объекта модели здания.</summary>
    public interface IBuildingModelObjectDwgView: IBuildingModelObjectView, IAcadNode
    {
        /// <summary>
        /// Задает 3D объекты графического представления
        /// </summary>
        List<IViewPart> ViewParts { set; }

        /// <summary>
        /// Перемещает это объект по схеме относительно маркера
        /// </summary>
        /// <param name="position">Позиция контрольной точки, относительно которой нужно выполнить размещение объекта</param>
        void MoveToRealPosition(Point3d position);

        /// <summary>
        /// Необходимо задавать tooltip для всплывающего окна на плане
        /// </summary>
        string ToolTipString { set; }

        /// <summary>
        /// Описание объекта модели
        /// </summary>
        string NoteName { set; }

        /// <summary>
        /// Создает 2D представление объекта
        /// </summary>
        void GenerateView();

    }
}
