using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Фабрика 3Д поверхностей для арматуры
    /// </summary>
    public interface IFixtureViewGenerator
    {
        /// <summary>
        /// Получить 3Д вид арматуры
        /// </summary>
        /// <param name="fixtureType">Тип арматуры</param>
        /// <param name="fixtureDb">Данные об арматуре</param>
        /// <param name="pipeRadius">Радиус трубы к которой присоединяется арматура</param>
        /// <param name="orientation">Направление арматуры</param>
        /// <param name="isRotateByUgo">Учитывать поворот арматуры на УГО</param>
        /// <returns>Список видов</returns>
        List<IViewPart> Get3DViews(TbFixtureType fixtureType, IDataObject fixtureDb, double pipeRadius, Point3d orientation, bool isRotateByUgo = true);

        /// <summary>
        /// Получить 3Д вид арматуры
        /// </summary>
        /// <param name="fixtureType">Тип арматуры</param>
        /// <param name="fixtureDbObj">Данные об арматуре</param>
        /// <param name="pipeRadius">Радиус трубы к которой присоединяется арматура</param>
        /// <param name="orientation">Направление арматуры</param>
        /// <param name="isRotateByUgo">Учитывать поворот арматуры на УГО</param>
        /// <returns>Список видов</returns>
        List<IViewPart> Get3DViews(TbFixtureType fixtureType, object fixtureDbObj, double pipeRadius, Point3d orientation, bool isRotateByUgo = true);

        /// <summary>
        /// Вернуть слой для арматуры
        /// </summary>
        /// <param name="paperId">Идентификатор УГО</param>
        string GetFixtureLayerName(int paperId);

        /// <summary>
        /// Returns the layer object for the symbol, alongside GetFixtureLayerName, which returns
        /// only its name.
        /// </summary>
        AcadSystemLayer GetFixtureLayer(int paperId);
        
        /// <summary>
        /// This overload takes the fixture record directly, with no TbFixtureType. isThreeWay
        /// selects the three-way view, and there is no isRotateByUgo option.
        /// </summary>
        List<IViewPart> Get3DViews(DbFixture dbFixture, double pipeRadius, Point3d orientation, bool isThreeWay);
    }
}
