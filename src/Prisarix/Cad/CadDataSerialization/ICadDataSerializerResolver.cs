using System;

namespace Prisarix.Cad.CadDataSerialization
{
    /// <summary>
    /// Интерфейс резолвера сериализаторов типов данных
    /// </summary>
    public interface ICadDataSerializerResolver
    {
        /// <summary>
        /// Поиск и создание сериализатора для запрашиваемого типа данных.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        IDataSerializer GetDataSerializer(Type dataType);
    }
}
