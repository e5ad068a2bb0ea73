using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Конвертер для значения примитивного поля базы данных, который воздействует на список указанных объектов
    /// </summary>
    public interface IDbPrimitiveGroupFieldConverter
    {
        /// <summary>
        /// Получить список объектов, отображаемых по значению
        /// </summary>
        /// <param name="curObject">Исходный объект</param>
        /// <param name="value">Значение</param>
        /// <returns>Список объктов</returns>
        IEnumerable<IDataObject> GetDependentObjects(object curObject, object value);
    }
}
