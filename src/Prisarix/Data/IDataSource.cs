using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Представляет интерфейс - источник данных.
/// </summary>
public interface IDataSource : IItemComposite, ICategoryProvider, IPersistent, IDataSourceProvider
{
    IDataTypedSource GetDataTypedSource(IDataType type);
    IDataTypedSource GetDataTypedSource(Type type);

    /// <summary>
    /// Возвращает данные из заданного поля и таблицы.
    /// </summary>
    /// <param name="fieldName">Имя поля.</param>
    /// <param name="tableName">Имя таблицы.</param>
    /// <param name="id">Идентификатор записи.</param>
    object GetSqlValue(string fieldName, string tableName, int id);

    /// <summary>
    /// Возвращает доменную область данного источника.
    /// </summary>
    IDataDomain DataDomain { get; }

    /// <summary>
    /// Возвращает коллекцию типизированных источников данных.
    /// </summary>
    IDataTypedSourceCollection DataTypedSources { get; }

    /// <summary>
    /// Возвращает ссылку на сборку.
    /// </summary>
    IDataAssembly DataAssembly { get; }

    /// <summary>
    /// Идентификатор ветки, используемый для репликации данных.
    /// </summary>
    int BranchVersion { get; }

    /// <summary>
    /// Возвращает признак того, что конвертер был применен к данному источнику.
    /// </summary>
    /// <param name="converterName">Имя конвертера.</param>
    bool IsConverterApplied(string converterName);

    /// <summary>
    /// Задает признак того, что конвертер был применен к данному источнику.
    /// </summary>
    /// <param name="converterName">Имя конвертера.</param>
    void SetAppliedConverter(string converterName);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="type">Тип.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect<T>(int dbId = -1) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    IDataObject UserSelect<T>(Predicate<T> predicate) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect<T>(Predicate<T> predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="options">Настройки OK.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="dbIdType">Тип ID</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect<T>(Predicate<T> predicate, UserSelectOptions options, NewFiltredObjectDelegate newFiltredObjectDelegate, Type dbIdType, int dbId = -1) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="state">Состояние дерева.</param>
    IDataObject UserSelect(TreeState state);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="type">Тип.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, TreeState state, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="types">Типы, которые можно выбрать.</param>
    IDataObject UserSelect(Type[] types);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="types">Типы, которые можно выбрать.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    /// <param name="dbIdType">идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type[] types, Type dbIdType, int dbId);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип.</typeparam>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect<T>(TreeState state, int dbId = -1) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="state">Состояние дерева.</param>
    IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип.</typeparam>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="options">Фильтр настроек.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect<T>(Predicate<T> predicate, UserSelectOptions options, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class;


    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <typeparam name="T">Тип.</typeparam>
    /// <param name="filter">Фильтр выбираемых объектов, написанных в формате БД.</param>
    /// <remarks>
    /// <para>Данный метод доступен только для типизированных источников данных, которым принадлежат выбираемые объекты.</para>
    /// </remarks>
    IDataObject UserSelect<T>(string filter) where T : class;

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="type">Тип.</param>
    /// <param name="filter">Фильтр выбираемых объектов, написанных в формате БД.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    /// <remarks>
    /// <para>Данный метод доступен только для типизированных источников данных, которым принадлежат выбираемые объекты.</para>
    /// </remarks>
    IDataObject UserSelect(Type type, string filter, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="type">Тип.</param>
    /// <param name="filter">Фильтр выбираемых объектов, написанных в формате БД.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    /// <remarks>
    /// <para>Данный метод доступен только для типизированных источников данных, которым принадлежат выбираемые объекты.</para>
    /// </remarks>
    IDataObject UserSelect(Type type, string filter, TreeState state, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="types">Типы, которые можно выбрать.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type[] types, TreeState state, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="types">Типы, которые можно выбрать.</param>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="types">Типы, которые можно выбрать.</param>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(UserSelectPredicate predicate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="type">Тип.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, int dbId = -1);


    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="type">Тип.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, UserSelectPredicate predicate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="newFiltredObjectDelegate">Сделегат, вызываемый при создании нового объекта.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из нескольких типизированных источников.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="options">Сделегат, вызываемый при создании нового объекта.</param>
    /// <param name="newFiltredObjectDelegate">Сделегат, вызываемый при создании нового объекта.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(UserSelectPredicate predicate, UserSelectOptions options, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="dbFilter">Фильтр объектов в БД.</param>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="type">Тип.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, string dbFilter, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="type">Тип.</param>
    /// <param name="state">Состояние дерева.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="commonPredicate">Общий фильтр объектов.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId = -1);

    /// <summary>
    /// Позволяет пользователю выбрать объект из типизированного источника.
    /// </summary>
    /// <param name="dbFilter">Фильтр выбираемых объектов, написанных в формате БД.</param>
    /// <param name="predicate">Фильтр выбираемых объектов.</param>
    /// <param name="type">Тип.</param>
    /// <param name="newFiltredObjectDelegate">Делегат, который вызывается, пре попытке создать новый объект.</param>
    /// <param name="dbId">Идентификатор выбираемого объекта.</param>
    IDataObject UserSelect(Type type, string dbFilter, UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);

    /// <summary>
    /// Отображает окно для выбора объекта с копии другой базы данных
    /// </summary>
    /// <param name="dataObject">объект для которого надо выбрать обект с копии другой базы</param>
    /// <returns></returns>
    IDataObject ExportSelectedObject(IDataObject dataObject);

    /// <summary>
    /// By default, saving the object also saves the objects it depends on.
    /// </summary>
    void SaveObject<T>(T objectToSave, int id, bool saveDependentObjects = true) where T : class;

    object LoadObject(Type type, int id, bool isNewInstance);

    /// <summary>
    /// Возвращает загруженный объект.
    /// </summary>
    /// <typeparam name="T">Тип объекта.</typeparam>
    /// <param name="id">Идентификатор.</param>
    /// <param name="isNewInstance">Признак того, что метод вернет новый объект в случае, когда указанный объект не был найден источник данных.</param>
    T LoadObject<T>(int id, bool isNewInstance) where T : class;

    /// <summary>
    /// Fills an existing object and returns whether the load succeeded.
    /// </summary>
    bool LoadObject(object obj, int id, bool isDbCash);

    void LoadTypedSource<T>(System.Collections.Generic.ICollection<T> collectionToLoad) where T : class;

    T[] LoadTypedSource<T>() where T : class;

    /// <summary>
    /// filter and sort are database-format strings; the other overloads filter with a predicate or
    /// an IDataFilter.
    /// </summary>
    T[] Select<T>(string filter, string sort) where T : class;

    T[] Select<T>(Predicate<T> predicate) where T : class;

    T[] Select<T>(IDataFilter filter) where T : class;

    /// <summary>
    /// Подтверждает изменения выполненные во всех типизированных источниках, для которых разрешено сохранение изменений.
    /// </summary>
    void AcceptChanges();

    /// <summary>
    /// Возвращает или задает тип базы данных.
    /// </summary>
    DataBaseType DataBaseType { get; set; }

    /// <summary>
    /// Возвращает название таблицы для указанного типа данных.
    /// </summary>
    /// <param name="type">Тип данных для которого нужно получить название таблицы о базы.</param>
    string GetTableName(Type type);

    /// <summary>
    /// Возвращает описание таблицы для указанного типа данных.
    /// </summary>
    /// <param name="type">Тип данных для которого нужно получить описание таблицы.</param>
    string GetTableText(Type type);

    /// <summary>
    /// Возвращает или задает признак того, что пустые таблицы не выводятся.
    /// </summary>
    bool HideEmptyTable { get; set; }

    /// <summary>
    /// Возвращает или задает признак того, что данный источник доступен для редактирования.
    /// </summary>
    bool IsEnableEditMultypleObjects { get; set; }

    /// <summary>
    /// Возвращает или задает последний выбранный тип в стаблице.
    /// </summary>
    IDataTypedSource LastSelectedTypedSource { get; set; }

    /// <summary>
    /// A flag that tells whether this source can be updated.
    /// </summary>
    bool IsUpdatable { get; set; }

    /// <summary>
    /// Возвращает или задает признак того, что источник данных существует (содержит данные).
    /// </summary>
    bool IsExist { get; }

    /// <summary>
    /// Возвращает или задает признак того, что источник данных является поврежденным.
    /// </summary>
    bool IsBroken { get; }

    /// <summary>
    /// Устанавливает для окна с таблицей(DataSourceForm) заголовок.
    /// </summary>
    /// <param name="text">Текст заголовка.</param>
    void SetDatabaseFormTitle(string text);

    /// <summary>
    /// Устанавливает для окна с таблицей(DataSourceForm) заголовок по умолчанию.
    /// </summary>
    void SetDefaultDatabaseFormTitle();

    /// <summary>
    /// Блокирует перерасчет описание и количество объектов для всех типизированных источников.
    /// </summary>
    void BeginUpdateTypedSources();

    /// <summary>
    /// Разблокирует перерасчет описание и количество объектов для всех типизированных источников.
    /// </summary>
    void EndUpdateTypedSources();

    /// <summary>
    /// Восстановление разрушеного подключения.
    /// </summary>
    bool ReopenConnection();
}

/// <summary>
/// IsDataSource tells whether the object is itself a source.
/// </summary>
public interface IDataSourceProvider
{
    IDataSource DataSource { get; }
    /// <summary>
    /// Возвращает искомый источник данных, если объект
    /// является источником, в противном случае null.
    /// </summary>
    bool IsDataSource { get; }
}
