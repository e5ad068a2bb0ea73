namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы запроса на добавление шкафа модулей в слот.
/// </summary>
public sealed record class AddCabinetArgs
{
	/// <summary>
	/// Идентификатор слота, в котором есть место для размещения шкафа.
	/// </summary>
	public string Element { get; init; }

	/// <summary>
	/// Позиция, на которую следует поместить шкаф.
	/// </summary>
	/// <remarks>Если не указан, шкаф размещается в любом пустом месте.</remarks>
	public string? Position { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Element">Идентификатор слота, в котором есть место для размещения шкафа.</param>
	/// <param name="Position">Позиция, на которую следует поместить шкаф.</param>
	public AddCabinetArgs(string Element, string? Position = null)
	{
		// Both values are stored exactly as passed. A null Position is kept as null, which the
		// contract reads as "place the cabinet in any empty position".
		this.Element = Element;
		this.Position = Position;
	}
}
