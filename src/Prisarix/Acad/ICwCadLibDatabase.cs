using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Интерфейс для управления объектами CAD-библиотеки. Необходимо, что бы объект реализовывал этот интерфейс.
/// </summary>
public interface ICwCadLibDatabase
{
    /// <summary>
    /// Создание CAD-обьекта
    /// </summary>
    /// <remarks>ICwCadLibObject - объект для хранения в CAD-библиотеке</remarks>
    /// <param name="objName">Имя объекта</param>
    /// <returns>Готовый к заполнению объект ICwCadLibObject</returns>
    ICwCadLibObject CreateCadLibObject(string objName);

    /// <summary>
    /// Создание объекта для хранения графики в CAD-библиотеке.
    /// </summary>
    /// <remarks>ICwCadLibView - объект для работы с графикой</remarks>
    /// <returns>Готовый к заполнению объект ICwCadLibView</returns>  
    ICwCadLibView CreateViewObject();

    /// <summary>
    /// Добавление CAD-обьекта в БД CAD-библиотек
    /// </summary>
    /// <param name="obj">CAD-обьект ICwCadLibObject для добавления</param>
    /// <param name="systemName">Имя раздела</param>
    /// <returns>Код ошибки. TRUE - успешное выполнение, FALSE - в противном случае</returns>
    bool AddCadLibObject(ICwCadLibObject obj, string systemName);

    /// <summary>
    /// Добавление объекта, который содержит графику, в БД CAD-библиотек
    /// </summary>
    /// <param name="view">Объект для хранения графики ICwCadLibView для добавления</param>
    /// <returns>Код ошибки. TRUE - успешное выполнение, FALSE - в противном случае</returns>
    bool AddViewObject(ICwCadLibView view);

    /// <summary>
    /// Привязка объекта, содержащего графику, к CAD-обьекту
    /// </summary>
    /// <param name="obj">Объект для добавления графики</param>
    /// <param name="view">Объект, содержащий графику</param>
    /// <param name="pos">Позиция объекта</param>
    /// <param name="axeX">Позиция оси Х</param>
    /// <param name="axeY">Позиция оси У</param>
    /// <param name="axeZ">Позиция оси Z</param>
    void SetViewToObject(ICwCadLibObject obj, ICwCadLibView view, Point3d pos, Point3d axeX, Point3d axeY, Point3d axeZ);

    /// <summary>
    /// Получение CAD-обьектов, принадлежащих определённой категории
    /// </summary>
    /// <param name="categoryName">Имя категории</param>
    /// <param name="objIds">Список ID объектов</param>
    void GetCategoryObjects(string categoryName, ref List<int> objIds);

    /// <summary>
    /// Удаление объектов из БД CAD-библиотек
    /// </summary>
    /// <param name="objIds">Список ID объектов</param>
    void DeleteObjects(List<int> objIds);

    /// <summary>
    /// Работа с осями.
    /// </summary>
    ICwCadLibGridManager GripManager { get; }

    /// <summary>
    /// Access to the BIM structure of the library.
    /// </summary>
    ICwCadLibBIM BimManager { get; }
}
