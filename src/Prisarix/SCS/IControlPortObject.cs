namespace Prisarix.SCS;

/// <summary>
/// Признак объекта, к которому можно подключить порт управления (мастер кабелей управления).
/// </summary>
public interface IControlPortObject
{
}
