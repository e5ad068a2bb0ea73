namespace Prisarix.Acad
{
    /// <summary>
    /// Объект, который сам задаёт себе идентификатор записи базы данных: при установке по УГО пользователя не
    /// просят выбрать запись.
    /// </summary>
    public interface ICustomDbIdSetter
    {
    }
}
