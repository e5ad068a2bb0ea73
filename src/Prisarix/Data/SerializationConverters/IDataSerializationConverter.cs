namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Преобразует значение поля при чтении из базы данных и обратно при записи; задаётся атрибутом
    /// <see cref="DataSerializationConverterAttribute"/>.
    /// </summary>
    public interface IDataSerializationConverter
    {
        /// <summary>
        /// Значение свойства объекта по значению из базы (null, если в базе нет значения).
        /// </summary>
        object Convert(object value, object parameter);

        /// <summary>
        /// Значение для записи в базу по значению свойства объекта (DBNull, если значения нет).
        /// </summary>
        object ConvertBack(object value, object parameter);
    }
}
