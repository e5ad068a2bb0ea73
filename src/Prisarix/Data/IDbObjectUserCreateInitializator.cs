namespace Prisarix.Data;

/// <summary>
/// Заполняет объект данных, только что созданный пользователем; тип задаётся
/// в <see cref="IDataType.Initializator"/>.
/// </summary>
public interface IDbObjectUserCreateInitializator
{
    /// <summary>
    /// Инициализирует новый объект данных.
    /// </summary>
    void Init(IDataObject obj);
}
