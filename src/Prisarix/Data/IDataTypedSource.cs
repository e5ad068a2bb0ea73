using System;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Типизированный источник данных - таблица объектов одного типа данных.
/// </summary>
public interface IDataTypedSource : IItemComposite, ICategoryProvider, IDataSourceProvider, IExportable
{
    /// <summary>
    /// Объекты данных источника.
    /// </summary>
    IDataObjectCollection DataObjects { get; }

    /// <summary>
    /// Возвращает объект данных по идентификатору записи; null, если записи нет.
    /// </summary>
    IDataObject GetDataObject(int id);

    /// <summary>
    /// Добавляет новый объект данных.
    /// </summary>
    IDataObject AddNewDataObject();

    /// <summary>
    /// Добавляет новый объект данных с заданным идентификатором.
    /// </summary>
    IDataObject AddNewDataObject(int id);

    /// <summary>
    /// Сохраняет объект в запись с заданным идентификатором.
    /// </summary>
    void SaveObject(object objectToSave, int id, bool saveDependentObjects = true);

    /// <summary>
    /// Загружает объект из записи с заданным идентификатором.
    /// </summary>
    void LoadObject(object objectToLoad, int id, bool isDbCash);

    /// <summary>
    /// Фиксирует изменения таблицы.
    /// </summary>
    void AcceptChanges();

    /// <summary>
    /// Объекты данных, отобранные фильтром и упорядоченные в формате таблицы данных.
    /// </summary>
    IDataObject[] Select(string filter, string sort);

    /// <summary>
    /// Последний выбранный пользователем объект данных.
    /// </summary>
    IDataObject LastSelectedDataObject { get; set; }

    /// <summary>
    /// Создаёт копию объекта данных в источнике.
    /// </summary>
    IDataObject CloneDataObject(IDataObject dataObjectForClone);

    /// <summary>
    /// Удаляет объект данных.
    /// </summary>
    bool RemoveDataObject(IDataObject dataObject);

    /// <summary>
    /// Удаляет все объекты данных.
    /// </summary>
    void Clear();

    /// <summary>
    /// Возникает при изменении значения ячейки или добавлении/удалении строки в таблице типа.
    /// </summary>
    event EventHandler DataTableChanged;

    /// <summary>
    /// Удаляет объекты данных после подтверждения пользователя.
    /// </summary>
    void RemoveDataObjectsWithConfirmation(List<IDataObject> dataObjList);

    /// <summary>
    /// Строки таблицы Excel с объектами источника: заголовок типа, затем по строке на объект.
    /// </summary>
    List<IRow> GetExcelRows();

    /// <summary>
    /// Загружает объекты из строк таблицы Excel без показа журнала; возвращает журнал импорта.
    /// </summary>
    IImportExportLog ImportFromExcelSimple(List<IRow> rows);

    /// <summary>
    /// Удаляет столбец из таблицы типа в базе данных; если столбца нет, ничего не делает.
    /// </summary>
    void RemoveSqlColumn(string columnName);
}
