/*
 * Resolves a database type to a CAD type in two tiers: the injected data-type mapper is consulted
 * first, and only when it returns null does this class's own dictionary answer. Registrations come
 * through Add, where the first one for a database type wins. The supported-types query merges both
 * tiers' database types without duplicates.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Emit;
using Prisarix.CAE.Model.BoM;
using Prisarix.Utils;

namespace Prisarix.Toolware
{
    [Component]
    public sealed class DbDataToObjectTypeDictionary : IDbDataToObjectTypeDictionary
    {
        private readonly IDbDataToAcadDataDictionary _acadDataMapper;
        private readonly System.Collections.Generic.Dictionary<Type, Type> _typesDictionary = new();

        public DbDataToObjectTypeDictionary(IDbDataToAcadDataDictionary acadDataMapper)
        {
            Guard.ThrowIf.Argument.IsNull(acadDataMapper, nameof(acadDataMapper));
            _acadDataMapper = acadDataMapper;
        }

        /// <summary>
        /// Возвращает тип объекта в 3D-САПР, соответствующий типу объекта в БД.
        /// </summary>
        /// <param name="dbObj">Объект из базы данных.</param>
        /// <returns></returns>
        public Type ObjectType(object dbObj)
        {
            // A mapping in the data-type mapper takes precedence over one registered here for the
            // same database type.
            Type? dataType = _acadDataMapper.DataType(dbObj);
            if (dataType != null) return dataType;
            
            if (dbObj == null) throw new ArgumentNullException(nameof(dbObj));
            if (!_typesDictionary.ContainsKey(dbObj.GetType())) return null!;
            return _typesDictionary[dbObj.GetType()];
        }

        /// <summary>
        /// Возвращает тип объекта в 3D-САПР, соответствующий типу объекта в БД.
        /// </summary>
        /// <param name="dbObjType"></param>
        /// <returns></returns>
        public Type ObjectType(Type dbObjType)
        { 
            Type? dataType = _acadDataMapper.DataType(dbObjType);
            if (dataType != null) return dataType;
            
            // Exact-type lookup; an unregistered type, including a subclass of a registered one,
            // yields null.
            if (!_typesDictionary.ContainsKey(dbObjType)) return null!;
            return _typesDictionary[dbObjType];
        }

        /// <summary>
        /// Возвращает типы объектов БД, которые поддерживает указанный тип объекта 3D-САПР.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<Type> GetDataTypeWhereObjectSupports<T>()
        {
            var acadObjectStuff = _acadDataMapper.GetDataTypeWhereAcadDataSupports<T>();
            var dbObjStuff=_typesDictionary.Where(x => typeof(T).IsAssignableFrom(x.Value)).Select(x => x.Key).ToList();
            // Union keeps this dictionary's keys first and then appends the mapper's keys that are
            // not already present.
            return dbObjStuff.Union(acadObjectStuff).ToList();
        }

        public void Add(Type dbType, Type objectType)
        {
            // The first registration wins, so duplicate attributes or repeated scans never
            // overwrite an entry.
            if (_typesDictionary.ContainsKey(dbType)) return;
            _typesDictionary.Add(dbType, objectType);
        }
    }
}
