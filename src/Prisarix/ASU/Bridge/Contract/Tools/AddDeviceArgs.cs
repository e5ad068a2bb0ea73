namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы запроса на добавление в модель одного и более одинаковых устройств.
/// </summary>
public sealed record class AddDeviceArgs : ISignalTextArgs
{
	/// <inheritdoc />
	/// <remarks>Уникален во всей модели.</remarks>
	public string Element { get; init; }

	/// <summary>
	/// Идентификатор модели
	/// </summary>
	public string Device { get; init; }

	/// <summary>
	/// Текстовый идентификатор устройства задаваемый инструментом <see cref="ITool.SetDeviceTextID(SetDeviceTextIDArgs)"/>.
	/// </summary>
	/// <remarks>Уникален во всей модели.</remarks>
	public string? SignalName { get; init; }

	/// <summary>
	/// Нижняя граница диапазона значений устройства.
	/// </summary>
	public string? Lower { get; init; }

	/// <summary>
	/// Верхняя граница диапазона значений устройства.
	/// </summary>
	public string? Upper { get; init; }

	/// <summary>
	/// Размерность диапазона.
	/// </summary>
	public string? MeasureUnit { get; init; }

	/// <summary>
	/// Схема подключения
	/// </summary>
	/// <remarks>
	/// 1 (1 проводная)
	/// 2 (2 проводная)
	/// 3 (3 проводная)
	/// </remarks>
	public string? ConnectionScheme { get; init; }

	/// <summary>
	/// Тип установки. Возможные варианты по <see cref="IDeviceController.Installations"/>.
	/// </summary>
	public string? Installation { get; init; }

	/// <summary>
	/// Количество устройств.
	/// </summary>
	/// <remarks>Значение не менее 1.</remarks>
	public int Count { get; init; }

	/// <summary>
	/// Индекс шкафа, в который нужно добавить, не более <see cref="ListIndex"/>.<see cref="ListIndex.Max"/>.
	/// </summary>
	/// <remarks>Если не указан, добавляется не в шкаф.</remarks>
	public string? Cabinet { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Element">Идентификатор формализующего объекта группы устройств.</param>
	/// <param name="Device">Идентификатор модели.</param>
	/// <param name="SignalName">Текстовый идентификатор группы устройств, задаваемый инструментом.</param>
	/// <param name="Lower">Нижняя граница диапазона значений устройства.</param>
	/// <param name="Upper">Верхняя граница диапазона значений устройства.</param>
	/// <param name="MeasureUnit">Размерность диапазона.</param>
	/// <param name="ConnectionScheme">Схема подключения.</param>
	/// <param name="Installation">Тип установки.</param>
	/// <param name="Count">Количество клонов.</param>
	/// <param name="Cabinet">Идентификатор шкафа, в который добавить клоны.</param>
	public AddDeviceArgs(
		string Element, string Device,
		string? SignalName = null, string? Lower = null, string? Upper = null,
		string? MeasureUnit = null, string? ConnectionScheme = null,
		string? Installation = null, int Count = 1, string? Cabinet = null)
	{
		// Element must be unique in the whole model. All arguments are stored as passed.
		this.Element = Element;
		this.Device = Device;
		// SignalName must also be unique in the model. When Count is above 1, every clone receives
		// this same value.
		this.SignalName = SignalName;
		// Lower, Upper and MeasureUnit are kept as strings, so a numeric range is neither parsed
		// nor ordered here.
		this.Lower = Lower;
		this.Upper = Upper;
		this.MeasureUnit = MeasureUnit;
		// ConnectionScheme is expected to be "1", "2" or "3", the number of wires. Any other
		// string is stored unchanged.
		this.ConnectionScheme = ConnectionScheme;
		// Installation should be one of the values listed by IDeviceController.Installations.
		this.Installation = Installation;
		// Count defaults to 1 and must be at least 1.
		this.Count = Count;
		// A null Cabinet means the devices are not added to any cabinet. A given index must not
		// exceed ListIndex.Max.
		this.Cabinet = Cabinet;
	}
}
