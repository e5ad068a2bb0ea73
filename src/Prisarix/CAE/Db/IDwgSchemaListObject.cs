using Prisarix.CAE.Db.DbDevice;

namespace Prisarix.CAE.Db;

/// <summary>
/// Объект, у которого список элементов строится по схеме из DWG-файла
/// </summary>
public interface IDwgSchemaListObject
{
    /// <summary>
    /// DB-объект, являющийся элементом спецификации
    /// </summary>
    IDbDwgSchemaListObject DbDwgSchemaObject { get; }

    /// <summary>
    /// Создать dwg-файл схемы
    /// </summary>
    /// <param name="dbOpsDevice"><see cref="DbOpsDevice" /></param>
    /// <param name="schemaIndex">Индекс схемы</param>
    void CreateSchemaFile(IDbDwgSchemaListObject dbOpsDevice, int schemaIndex);

    /// <summary>
    /// Путь к временному dwg-файлу, по которому зостраивается спецификация
    /// </summary>
    string DwgSchemaFilePath { get; }
}

/// <summary>
/// The constants of <see cref="IDwgSchemaListObject"/> (an interface of this runtime cannot hold them).
/// </summary>
public static class DwgSchemaListObject
{
    /// <summary>
    /// Имя dwg-файла, по которому строится фитинг
    /// </summary>
    public const string DwgSchemaFileName = "tempDwgSchemaFile.dwg";
}
