using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadGraphicObject
{
    /// <summary>Фабрика создания графических объектов</summary>
    public interface ICadGraphicObjectFactory
    {
        /// <summary>Создает graphical объект для чертежа</summary>
        /// <param name="keyId">Ключ для доступа к объекту</param>
        /// <param name="categoryLayerName">Имя слоя для категории объектов</param>
        /// <param name="objectPosition">Позиция объекта</param>
        /// <param name="graphicNameId">Текст отображения</param>
        /// <param name="shellEntities">Графика</param>
        /// <param name="rotationData">Данные вращения</param>
        /// <returns>ID созданного объекта</returns>
        GlobalId CreateObject(string keyId, string categoryLayerName, Point3d objectPosition, string graphicNameId, System.Collections.Generic.IReadOnlyList<IShellEntity> shellEntities, RotationGraphicData rotationData);
    }
}
