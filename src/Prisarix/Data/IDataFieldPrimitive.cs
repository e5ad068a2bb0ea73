namespace Prisarix.Data;

/// <summary>
/// Интерфейс, описывающий поле данных, которое хранит простое значение, т.е. которое не зависит от других полей данных.
/// </summary>
public interface IDataFieldPrimitive : IDataField
{
    /// <summary>
    /// Возвращает или задает признак Главного поля.
    /// </summary>
    bool Main { get; set; }

    /// <summary>
    /// Возвращает или задает максимальную длину строки.
    /// </summary>
    int MaxLength { get; set; }

    /// <summary>
    /// Возвращает или задает признак графического поля.
    /// </summary>
    bool MainImage { get; set; }

    /// <summary>
    /// Возвращает или задает признак того, что данные поля не будут загружаться при обычной загрузке данных о объекте.
    /// </summary>
    bool IsLazyLoad { get; set; }

    /// <summary>
    /// Возвращает или задает признак того, что изменение поля влияет на другие поля базы данных.
    /// </summary>
    bool IsDependent { get; set; }

    /// <summary>
    /// Возвращает или задает значение <b>по умолчанию</b>.
    /// </summary>
    object DefaultValue { get; set; }

    /// <summary>
    /// Возвращает или задает признак того, что значение <b>по умолчанию</b> имеет значение.
    /// </summary>
    bool HasDefaulValue { get; }
}
