/*
 * Contract that returns the obstacle contours belonging to a given main contour, as an enumerable
 * of IAcadContour.
 */
using Prisarix.Acad.Ifaces;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    public interface IElLightObstacleContourProvider
    {
        /// <summary>
        /// Получаем коллекцию контуров препятствий
        /// </summary>
        IEnumerable<IAcadContour> GetObstacleContours(IAcadContour mainContour);
    }
}
