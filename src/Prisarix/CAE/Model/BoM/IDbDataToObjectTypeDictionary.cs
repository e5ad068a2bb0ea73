using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Model.BoM {
  /// <summary>
  /// Maps stored data types to the object types that can hold their values.
  /// </summary>
  public interface IDbDataToObjectTypeDictionary {
    /// <summary>Возвращает тип объекта, в который можно сохранить значение dbObj</summary>
    Type ObjectType(object dbObj);

    /// <summary>Возвращает тип объекта, в который можно сохранить значения типа dbObjType</summary>
    Type ObjectType(Type dbObjType);

    void Add(Type dbType, Type objectType);
    IReadOnlyList<Type> GetDataTypeWhereObjectSupports<T>();
  }
}
