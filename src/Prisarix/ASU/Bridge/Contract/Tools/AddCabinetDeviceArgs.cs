namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы запроса на добавление контроллера в шкаф.
/// </summary>
public sealed record class AddCabinetDeviceArgs
{
	/// <summary>
	/// Идентификатор модели контреллера-клиента.
	/// </summary>
	public string Device { get; init; }

	/// <summary>
	/// Индекс шкафа, в который следует добавить контроллер.
	/// </summary>
	/// <remarks>Если не указан, используется первый пустой.</remarks>
	public string? Cabinet { get; init; }

	/// <summary>
	/// Индекс контроллера в модели хоста, не более <see cref="ListIndex"/>.<see cref="ListIndex.Max"/>.
	/// </summary>
	/// <remarks>Если не указан, используется первый пустой.</remarks>
	public string? Host { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Device">Идентификатор модели контроллера-клиента.</param>
	/// <param name="Cabinet">Индекс шкафа, в который следует добавить контроллер.</param>
	/// <param name="Host">Индекс контроллера в модели хоста, не более <see cref="ListIndex"/>.<see cref="ListIndex.Max"/>.</param>
	public AddCabinetDeviceArgs(string Device, string? Cabinet = null, string? Host = null)
	{
		// Values are stored as passed. Device is non-nullable but is not checked for null or empty
		// here.
		this.Device = Device;
		// A null Cabinet is kept, meaning the first empty cabinet is used.
		this.Cabinet = Cabinet;
		// A null Host means the first empty index. A given Host must not exceed ListIndex.Max, and
		// nothing here enforces that.
		this.Host = Host;
	}
}
