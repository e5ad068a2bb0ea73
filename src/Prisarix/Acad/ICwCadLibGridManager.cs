using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс для поиска объекта CAD-библиотеки. Необходимо, что бы объект реализовывал этот интерфейс
/// </summary>
public interface ICwCadLibGridManager
{
    /// <summary>
    /// Обновление информации об осях в памяти приложения
    /// </summary>
    void UpdateGridInfo();

    /// <summary>
    /// Получение информации об осях общего пользования
    /// </summary>
    /// <param name="gridNames">Имена осей</param>
    void GetGrids(List<string> gridNames);

    /// <summary>
    /// Получение информации об оси из БД
    /// </summary>
    /// <param name="name">Имя объекта</param>
    /// <param name="origin">Точка привязки оси</param>
    /// <param name="vX">Направляющий вектор оси X</param>
    /// <param name="vY">Направляющий вектор оси Y</param>
    /// <param name="vZ">Направляющий вектор оси Z</param>
    void GetGridData(string name, ref Point3d origin, ref Point3d vX, ref Point3d vY, ref Point3d vZ);

    /// <summary>
    /// Id оси по её имени.
    /// </summary>
    /// <param name="name">Имя оси.</param>
    /// <returns>Id оси.</returns>
    int GetGridId(string name);
}
