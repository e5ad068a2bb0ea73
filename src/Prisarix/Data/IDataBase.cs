using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data;

/// <summary>
/// The root of domains and sources. Save, Open and AcceptChanges act on the whole database.
/// </summary>
public interface IDataBase : IItemComposite, ICategoryProvider
{
    /// <summary>
    /// Возвращает доменную область данного домена базы данных.
    /// </summary>
    IDataDomainCollection DataDomains { get; }
    /// <summary>
    /// Возвращат модель данных.
    /// </summary>
    IDataModel DataModel { get; }
    void AcceptChanges();
    /// <summary>
    /// Returns a data source, which callers should use instead of the argument.
    /// </summary>
    IDataSource AddDataSource(IDataSource dataSource);
    void Save();
    void Open();
    IDataSource FindSourceByFileName(string fileName);
    /// <summary>
    /// Возвращает сборку данных.
    /// </summary>
    /// <param name="assembly">Сборка.</param>
    IDataAssembly GetDataAssembly(System.Reflection.Assembly assembly);

    void ExportFromExternal(System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> destination);

    /// <summary>
    /// Returns the exported objects for one target, unlike the void overload that takes a
    /// collection.
    /// </summary>
    List<IDataObject> ExportFromExternal(IDataBaseInfo destination);

    List<IDataObject> ExportFromExternal(System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> destination, IDataType dataType);

    /// <summary>
    /// Возвращает внешние источники данных текущей базы данных в виде базы данных.
    /// Исли у источника данных нет оригинального имени (созданного вручную), то по нему нельзя
    /// автоматически определить какая база данных для него создана.
    /// Создать подобную базу данных можно через метода CreateDataBase, после добавления подобного
    /// источника в коллекцию источников созданной базы данных.
    /// </summary>
    System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> ExternalSources { get; }
    /// <summary>
    /// Unlike ExternalSources, this covers every source.
    /// </summary>
    System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> AllSources { get; }
    List<IRow> GetExcelRows(IDataSource dataSource, System.Type type);

    IImportExportLog ExportFromExcelRows(IDataSource dataSource, System.Type type, List<IRow> rows);

    List<IRow> GetExcelHeaders(IDataSource dataSource, System.Type type);

    List<IDataType> GetAllDataTypes();
}

/// <summary>
/// Settings shown in the property grid; the localized labels come from the Property attributes.
/// </summary>
public interface IDataBaseInfo
{
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Name)]
    string DbName { get; set; }
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Description)]
    string DbDescription { get; set; }

    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.DataBase_SqlCatalog)]
    string DbCatalog { get; set; }

    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.DataBase_SqlHideEmptyTables)]
    bool HideEmptyTables { get; set; }

    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.DataBase_SqlEditMultiple)]
    bool IsEnableEditMultypleObjects { get; set; }

    /// <summary>
    /// DbFile and DataSource can only be read, while the other members are editable settings.
    /// </summary>
    string DbFile { get; }

    IDataSource DataSource { get; }
}
