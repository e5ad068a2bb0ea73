/*
 * A registry from database types to CAD data types, filled through Add and queried either by exact
 * database type or by the CAD type that the mapped values derive from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Emit;
using Prisarix.Utils;

namespace Prisarix.Toolware
{
    [Component]
    public sealed class DbDataToAcadDataDictionary : IDbDataToAcadDataDictionary
    {
        private readonly System.Collections.Generic.Dictionary<Type, Type> _typesDictionary = new();

        /// <summary>
        /// Возвращает тип данных 3D-САПР, соответствующий типу данных в БД.
        /// </summary>
        public Type DataType(Type dbType)
        {
            // Lookup uses the exact type, so a subclass of a registered database type returns
            // null.
            if (!_typesDictionary.ContainsKey(dbType)) return null!;
            return _typesDictionary[dbType];
        }

        public Type DataType(object dbObj)
        {
            if (dbObj == null) throw new ArgumentException("object can't be null");
            return DataType(dbObj.GetType());
        }

        public void Add(Type dbType, Type objectType)
        {
            // The first registration wins; later Add calls for the same database type are silently
            // ignored.
            if (_typesDictionary.ContainsKey(dbType)) return;
            _typesDictionary.Add(dbType, objectType);
        }
        /// <summary>
        ///     Возвращает типы объектов БД, которые поддерживает указанный тип объекта 3D-САПР.
        /// </summary>
        public IReadOnlyList<Type> GetDataTypeWhereAcadDataSupports<T>()
        {
            // Example: if A maps to X and B maps to Y, where Y derives from X, then T = X returns
            // A and B, while T = Y returns only B.
            return _typesDictionary.Where(x => typeof(T).IsAssignableFrom(x.Value)).Select(x => x.Key).ToList();
        }
    }
}
