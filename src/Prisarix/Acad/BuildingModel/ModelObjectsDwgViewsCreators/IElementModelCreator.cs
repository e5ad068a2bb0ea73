using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>
    /// Конструктор элементов 3д модели
    /// </summary>
    public interface IElementModelCreator
    {
        /// <summary>
        /// Создать элемент 3д модели
        /// </summary>
        /// <param name="acadNode">Объект кад узла</param>
        /// <returns>Объект построения</returns>
        IBuildingModelObject CreateElement(AcadNode acadNode);

        /// <summary>
        /// Создает внутренний элемент
        /// </summary>
        /// <param name="acadObject">Объект кад</param>
        /// <param name="xForm">Матрица трансформации</param>
        /// <returns>Объект построения</returns>
        IBuildingModelObject CreateInnerElement(AcadObject acadObject, Matrix3d xForm);

        /// <summary>
        /// Создает набор объектов 3д модели
        /// </summary>
        /// <param name="acadNode">Изделие</param>
        /// <returns>Набор объектов построений, который определяет объект node</returns>
        IReadOnlyList<IBuildingModelObject> CreateKitElements(IAcadKit acadNode);

        /// <summary>
        /// Создает элемент 3д модели
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="instance">Данные объекта, которые необходимо использовать для его создания (геометрия, мат.зависимости)</param>
        /// <param name="propertiesObject">Объект свойств объекта</param>
        /// <returns>Создает объект построения из экземпляра объекта DbSpace</returns>
        IBuildingModelObject CreateElementFromDbSpaceItemInstance
           (AcadObject owner, IDbSpaceItemInstance<IDbSpaceElementItem> instance, object propertiesObject);
    }
}
