using System.Collections;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    /// <summary>Интерфейс возвращает внутреннюю коллекцию</summary>
    interface IInnerCollectionProvider
    {
        /// <summary>Внутренняя коллекция</summary>
        IList InnerCollection { get; }
    }
}
