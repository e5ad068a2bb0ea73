using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.DatabaseProxyComponent;

/// <summary>
/// Посредник для доступа к активным базам данных и выбора записей пользователем
/// </summary>
[Component]
public sealed class DatabaseProxyComponent : IDatabaseProxyComponent
{
    /// <summary>
    /// Возвращает объект данных таблицы по его идентификатору
    /// </summary>
    /// <param name="table">Тип таблицы</param>
    /// <param name="dbId">Идентификатор записи</param>
    public IDataObject? GetDataObject(Type? table, int dbId)
    {
        // A null table returns null here, whereas GetDb would fall back to the device assembly.
        if (table == null)
        {
            return null;
        }

        // The indexer on DataTypedSources is applied to a non-null source; a table missing from it
        // is not guarded here.
        var typedSource = GetDb(table)?.DataTypedSources[table];
        return typedSource?.GetDataObject(dbId);
    }

    /// <summary>
    /// Предлагает пользователю выбрать запись и записывает её идентификатор в ссылку
    /// </summary>
    /// <returns>Идентификатор выбранной записи или -1</returns>
    public int SetObjectDbIdByUser(IRefToDb acadWrp, string dbFilter)
    {
        int dbId = SelectObjectDbIdByUser(acadWrp, dbFilter);
        // A cancelled or impossible selection leaves the reference unchanged.
        if (dbId == -1)
        {
            return dbId;
        }

        // The id is written only when the reference also implements IDbIdProvider; otherwise it is
        // only returned.
        if (acadWrp is IDbIdProvider dbIdProvider)
        {
            dbIdProvider.DbId = dbId;
        }

        return dbId;
    }

    /// <summary>
    /// Предлагает пользователю выбрать запись для ссылки
    /// </summary>
    /// <returns>Идентификатор выбранной записи или -1</returns>
    public int SelectObjectDbIdByUser(IRefToDb acadWrp, string dbFilter)
    {
        // Reads DataModel only for the side effect of its getter, before any data source is looked
        // up.
        _ = AddIn.DataModel;
        // The early exit applies only when both conditions hold. A null EmptyDbRef on a reference
        // without IRefToDbNoExactClassSet reaches GetType and throws.
        if (acadWrp.EmptyDbRef == null && acadWrp is IRefToDbNoExactClassSet)
        {
            return -1;
        }

        var dbType = acadWrp.EmptyDbRef.GetType();
        var dataSource = GetDb(dbType);
        IDataObject? dataObject = null;
        if (dataSource != null)
        {
            // An empty filter selects the overload without a filter; -1 means no record is
            // preselected.
            dataObject = string.IsNullOrEmpty(dbFilter)
                ? dataSource.UserSelect(dbType, -1)
                : dataSource.UserSelect(dbType, dbFilter, -1);
        }

        // Returns -1 both when there is no active source and when the user picks nothing.
        return dataObject?.Id ?? -1;
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект заданного типа с учётом фильтра и ограничений
    /// </summary>
    public object? SelectDbObject(Type dbType, string dbFilter, UserSelectPredicate constraintsPredicate, int dbId = -1)
    {
        var dataObject = GetDb(dbType)?.UserSelect(dbType, dbFilter, constraintsPredicate, null, dbId);
        return LoadWithDbId(dataObject);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект типа <typeparamref name="T" />
    /// </summary>
    public object? SelectDbObject<T>(Predicate<T> constraintsPredicate) where T : class
    {
        return SelectDbObject<T>(constraintsPredicate, null);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект типа <typeparamref name="T" /> с возможностью создания нового
    /// </summary>
    public object? SelectDbObject<T>(Predicate<T> constraintsPredicate, NewFiltredObjectDelegate? newFiltredObjectDelegate) where T : class
    {
        var dataObject = GetDb(typeof(T))?.UserSelect<T>(constraintsPredicate, newFiltredObjectDelegate, -1);
        return LoadWithDbId(dataObject);
    }

    private IDataObject? SelectDataObject<T>(Predicate<T> constraintsPredicate, UserSelectOptions? options,
        NewFiltredObjectDelegate? newFiltredObjectDelegate, Type dbIdType, int dbId = -1) where T : class
    {
        return GetDb(typeof(T))?.UserSelect<T>(constraintsPredicate, options, newFiltredObjectDelegate, dbIdType, dbId);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных типа <typeparamref name="T" /> с заданными параметрами
    /// </summary>
    public IDataObject? SelectDataObject<T>(Predicate<T> constraintsPredicate, UserSelectOptions option, Type dbIdType, int dbId = -1) where T : class
    {
        return SelectDataObject<T>(constraintsPredicate, option, null, dbIdType, dbId);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных типа <typeparamref name="T" />
    /// </summary>
    public IDataObject? SelectDataObject<T>(Predicate<T> constraintsPredicate, Type dbIdType, int dbId = -1) where T : class
    {
        return SelectDataObject<T>(constraintsPredicate, null, null, dbIdType, dbId);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных заданного типа
    /// </summary>
    public IDataObject? SelectDataObject(Type type)
    {
        return GetDb(type)?.UserSelect(type, -1);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных из нескольких таблиц
    /// </summary>
    public IDataObject? SelectDataObject(List<Type> types, Type dbIdType, int dbId)
    {
        // An empty list returns null; otherwise the first type decides which database is used.
        if (types.Count == 0)
        {
            return null;
        }

        return GetDb(types[0])?.UserSelect(types.ToArray(), dbIdType, dbId);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных из нескольких таблиц
    /// </summary>
    public IDataObject? SelectDataObject(List<Type> types)
    {
        if (types.Count == 0)
        {
            return null;
        }

        return GetDb(types[0])?.UserSelect(types.ToArray());
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект заданного типа или из всей базы данных
    /// </summary>
    public object? SelectDbObject(Type? type = null, int dbId = -1)
    {
        var dataSource = GetDb(type);
        if (dataSource == null)
        {
            return null;
        }

        // A null type lets the user browse the whole database of the device assembly.
        var dataObject = type != null
            ? dataSource.UserSelect(type, TreeState.Expanded, dbId)
            : dataSource.UserSelect(TreeState.Expanded);
        return LoadWithDbId(dataObject);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект данных из заданных таблиц
    /// </summary>
    public IDataObject SelectDbFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource? dataSource)
    {
        // Unlike TrySelectDbFromTables, an empty list throws here instead of returning false.
        Guard.ThrowIf.Argument.IsNullOrEmpty(types, nameof(types));
        Guard.ThrowIf.Field.IsNull(AddIn.DataModel, "dataModel");

        // A data source passed by the caller takes precedence over the source of the first type.
        dataSource ??= GetDb(types[0]);
        Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));

        return dataSource.UserSelect(types.ToArray(), predicate, -1);
    }

    /// <summary>
    /// Предлагает пользователю выбрать объект из заданных таблиц
    /// </summary>
    public object? SelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource? dataSource)
    {
        Guard.ThrowIf.Argument.IsNull(types, nameof(types));
        // A null result stays null through the cast, and the wrapped object is returned.
        return ((IItemObject?)SelectDbFromTables(types, predicate, dataSource))?.Object;
    }

    /// <summary>
    /// Пытается получить от пользователя объект данных из заданных таблиц
    /// </summary>
    public bool TrySelectDbFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource? dataSource, out IDataObject? dataObject)
    {
        Guard.ThrowIf.Argument.IsNull(types, nameof(types));
        if (types.Count == 0)
        {
            dataObject = null;
            return false;
        }

        dataSource ??= GetDb(types[0]);
        dataObject = dataSource?.UserSelect(types.ToArray(), predicate, -1);
        return dataObject != null;
    }

    /// <summary>
    /// Пытается получить от пользователя объект из заданных таблиц
    /// </summary>
    public bool TrySelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource? dataSource, out object? dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(types, nameof(types));
        dbObject = null;
        if (!TrySelectDbFromTables(types, predicate, dataSource, out var dataObject))
        {
            return false;
        }

        // Safe to dereference because TrySelectDbFromTables returns true only for a non-null
        // result; the cast throws if the result is not an IItemObject.
        dbObject = ((IItemObject)dataObject!).Object;
        return true;
    }

    /// <summary>
    /// Сборка с устройствами, для которой ищется активная база данных
    /// </summary>
    public Assembly DeviceAssembly { get; set; }

    /// <summary>
    /// Возвращает активный источник данных для типа или для сборки устройств
    /// </summary>
    public IDataSource GetDb(Type? type)
    {
        // A given type is resolved by its own type; null falls back to DeviceAssembly, which must
        // be set first.
        if (type != null)
        {
            return AddIn.GetActiveSource(type);
        }

        return AddIn.GetActiveSource(DeviceAssembly);
    }

    /// <summary>
    /// Устанавливает активную базу данных; при пустом значении сбрасывает её
    /// </summary>
    public void SetActiveDataBase(IDataSource? source)
    {
        if (source != null)
        {
            AddIn.SetActiveSource(source);
            return;
        }

        // Null resets only the source bound to DeviceAssembly.
        AddIn.ResetActiveSource(DeviceAssembly);
    }

    private static object? LoadWithDbId(IDataObject? dataObject)
    {
        if (dataObject == null)
        {
            return null;
        }

        // The record id is copied onto the loaded object so it can later be resolved back to its
        // row.
        object value = dataObject.LoadValue(true);
        if (value is IDbIdProvider dbIdProvider)
        {
            dbIdProvider.DbId = dataObject.Id;
        }

        return value;
    }
}
