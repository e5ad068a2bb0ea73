namespace Prisarix.Data
{
    /// <summary>
    /// Интерфейс для каждого ленивого свойства внутри объекта
    /// </summary>
    internal interface IDbLazyLoadProperty
    {
        /// <summary>
        /// Заполнить ленивое свойство
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="dataObject">Объект данных - ленивое свойсто</param>
        void SetDataObject(object owner, IDataObject dataObject);
    }
}
