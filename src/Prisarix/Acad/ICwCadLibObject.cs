namespace Prisarix.Acad;

/// <summary>
/// Интерфейс для объекта хранения информации в CAD-библиотеках. Необходимо, что бы объект реализовывал этот интерфейс.
/// </summary>
public interface ICwCadLibObject
{
    /// <summary>
    /// Добавляет в объект данные.
    /// </summary>
    /// <param name="name">Имя параметра</param>
    /// <param name="text">Наименование параметра</param>
    /// <param name="category">Категория параметра. Параметры с категорией Параметры разрешены к изменению пользователем в 3D-модели, остальное - только просмотр.</param>
    /// <param name="value">Значение параметра</param>
    void SetProperty(string name, string text, string category, string value);
}
