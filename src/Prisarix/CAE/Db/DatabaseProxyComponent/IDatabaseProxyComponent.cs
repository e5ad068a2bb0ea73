/*
 * Declares the service that fetches database records by table type and id and runs record
 * selection from one type, from lists of table types, or under a predicate that constrains the
 * choice. Selection overloads return either a plain object or an IDataObject, several take an
 * optional dbId defaulting to -1, and the Try forms return a bool with the result in an out
 * parameter. GetDb returns an IDataSource for a type, and SetActiveDataBase sets one.
 */
using Prisarix.Data;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.CAE.Db.DatabaseProxyComponent
{
    public interface IDatabaseProxyComponent
    {
        IDataObject GetDataObject(Type table, int dbId);

        int SetObjectDbIdByUser(IRefToDb acadWrp, string dbFilter);

        int SelectObjectDbIdByUser(IRefToDb acadWrp, string dbFilter);

        object SelectDbObject(Type dbType, string dbFilter, UserSelectPredicate constraintsPredicate, int dbId = -1);
        object SelectDbObject<T>(Predicate<T> constraintsPredicate) where T : class;

        object SelectDbObject<T>(Predicate<T> constraintsPredicate, NewFiltredObjectDelegate newFiltredObjectDelegate) where T : class;

        IDataObject SelectDataObject<T>(Predicate<T> constraintsPredicate, UserSelectOptions option, Type dbIdType, int dbId = -1) where T : class;

        IDataObject SelectDataObject<T>(Predicate<T> constraintsPredicate, Type dbIdType, int dbId = -1) where T : class;

        IDataObject SelectDataObject(Type type);

        IDataObject SelectDataObject(List<Type> types, Type dbIdType, int dbId);
        
        IDataObject SelectDataObject(List<Type> types);

        Object SelectDbObject(Type type = null, int dbId = -1);

        IDataObject SelectDbFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource dataSource);

        /// <summary> With no predicate every record is offered; with no data source the first type's active one is used. </summary>
        object SelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate = null, IDataSource dataSource = null);

        Assembly DeviceAssembly { get; set; }

        IDataSource GetDb(Type type);

        void SetActiveDataBase(IDataSource source);

        /// <summary>
        /// Try counterpart of SelectDbObjectFromTables; unlike it, predicate and dataSource are
        /// required arguments here.
        /// </summary>
        bool TrySelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource dataSource, out object dbObject);

        bool TrySelectDbFromTables(List<Type> types, UserSelectPredicate predicate, IDataSource dataSource, out IDataObject dataObject);
    }
}
