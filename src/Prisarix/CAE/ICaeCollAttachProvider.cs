using System;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс предоставляет коллекцию прикрепленных объектов.
    /// </summary>
    public interface ICaeCollAttachProvider
    {
        /// <summary>
        /// Получает идентификаторы объектов заданного типа.
        /// </summary>
        /// <param name="type">Тип объектов.</param>
        /// <returns>Массив идентификаторов.</returns>
        GlobalId[] GetColl(Type type);
    }
}
