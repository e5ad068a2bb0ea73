using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс для работы с BIM-структурой CAD-библиотеки.
/// </summary>
public interface ICwCadLibBIM
{
    /// <summary>
    /// Обновление BIM-модели.
    /// </summary>
    void UpdateBimModel();

    /// <summary>
    /// Получение списка зданий.
    /// </summary>
    List<string> GetBuildings();

    /// <summary>
    /// Получение списка этажей здания.
    /// </summary>
    /// <param name="building">Имя здания.</param>
    List<string> GetFloors(string building);

    /// <summary>
    /// Получение списка систем здания.
    /// </summary>
    /// <param name="building">Имя здания.</param>
    List<string> GetSystems(string building);

    /// <summary>
    /// Получение списка каталогов.
    /// </summary>
    List<string> GetCatalogs();

    /// <summary>
    /// Links the object to a floor of the named building.
    /// </summary>
    void AddBimLinkToFloor(ICwCadLibObject cadLibObject, string building, string floor);

    /// <summary>
    /// Links the object to a system of the named building.
    /// </summary>
    void AddBimLinkToSystem(ICwCadLibObject cadLibObject, string building, string system);

    /// <summary>
    /// Links the object to a catalog.
    /// </summary>
    void AddBimLinkToCatalog(ICwCadLibObject cadLibObject, string catalog);

    /// <summary>
    /// Links the object to a grid by its id.
    /// </summary>
    void AddBimLinkToGrid(ICwCadLibObject cadLibObject, int gridId);
}
