using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data;

public interface IDataObject : IItemObject, IDataSourceProvider, IExportable, IPropertyGridImageProvider
{
    /// <summary>
    /// Возвращает источник типизированных данных, которому принадлежит данный объект.
    /// </summary>
    IDataTypedSource DataTypedSource { get; }

    /// <summary>
    /// Возвращает идентификатор текущего значения.
    /// </summary>
    int Id { get; }

    /// <summary>
    /// saveDependentObjects controls whether related objects are saved too.
    /// </summary>
    void SaveObject(object objectToSave, bool saveDependentObjects);

    /// <summary>
    /// isDbCash is passed on to the load and controls whether cached data may be used.
    /// </summary>
    void LoadObject(object objectToLoad, bool isDbCash);

    /// <summary>
    /// Перезагружает данные объекта.
    /// </summary>
    /// <param name="isNewInstance">Создание нового экземпляра.</param>
    object LoadValue(bool isNewInstance = false);

    /// <summary>
    /// Перезагружает данные объекта.
    /// </summary>
    /// <param name="isNewInstance">Создание нового экземпляра.</param>
    T LoadObject<T>(bool isNewInstance) where T : class;

    object GetFieldValue(string fieldName);

    int OrderNumber { get; set; }

    int ProductCode { get; set; }

    /// <summary>
    /// Обекст Импортируется.
    /// </summary>
    bool InImport { get; set; }

    /// <summary>
    /// Выводит данные объекта в Excel документ.
    /// </summary>
    void ExportToExcel();

    /// <summary>
    /// Формирует строку Excel содержащую данные объекат
    /// </summary>
    /// <returns></returns>
    IRow GetExcelRow();

    /// <summary>
    /// SetSqlValue writes by field name, and GetSqlValue reads by the name passed to it.
    /// </summary>
    void SetSqlValue(string fieldName, object val);

    object GetSqlValue(string value);

    void Refresh();
}
