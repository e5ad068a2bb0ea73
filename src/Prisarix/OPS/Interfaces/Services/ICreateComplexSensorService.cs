using Prisarix.Acad;
using Prisarix.Acad.Objects;

namespace Prisarix.OPS.Interfaces.Services;
public interface ICreateComplexSensorService
{
    /// <summary>
    /// Выбрать противоположный датчик
    /// </summary>
    /// <typeparam name="T">Тип охранного датчика</typeparam>
    /// <param name="acadObject">Датчик, с которым свяжется противоположный датчик</param>
    void SelectOppositeSensor<T>(IAcadObject acadObject)
        where T : AcadComplex;
}
