namespace Prisarix.Acad.Emit
{
    /// <summary>Интерфейс десериализации свойства</summary>
    public interface IPropertySerializer
    {
        /// <summary>
        /// Загружает свойства объекта
        /// </summary>
        /// <param name="propertySerializeData">Данные для сериализации</param>
        /// <param name="net">Сеть, в которой создается объект</param>
        void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net);

        /// <summary>Сохранение значения свойства</summary>
        /// <param name="propertySerializeData">Данные для сериализации</param>
        /// <param name="deepSave">true - если выполняется сохранение вложенного объекта</param>
        void SaveValue(PropertySerializeData propertySerializeData, bool deepSave);
    }
}
