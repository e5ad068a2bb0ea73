using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Аргументы запроса на добавление комплекса устройств в определённую функцию.
/// </summary>
public sealed record class AddComplexesArgs
{
	/// <summary>
	/// Идентиикатор функции, к которой привязан комплекс устройств (технологический объект, параметр).
	/// </summary>
	public string Element { get; init; }

	/// <summary>
	/// Идентиикатор описания комплекса.
	/// </summary>
	public string Complex { get; init; }

	/// <summary>
	/// Количество создаваемых комплексов устройств.
	/// </summary>
	/// <remarks>Значение не менее 1.</remarks>
	public int Count { get; init; }

	/// <summary>
	/// Идентиикаторы добавляемых структур комплекса устройств в комплекты <see cref="IDeviceController.Sets"/>(<see cref="DeviceSet.Id"/>).
	/// </summary>
	/// <remarks>Длина массива не менее <see cref="Count"/>.</remarks>
	public ImmutableArray<string>? Names { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Element">Идентификатор функции, к которой привязан комплекс устройств (технологический объект, параметр).</param>
	/// <param name="Complex">Идентификатор описания комплекса.</param>
	/// <param name="Count">Количество создаваемых комплексов устройств.</param>
	/// <param name="Names">Идентификаторы добавляемых структур комплекса устройств в комплекты.</param>
	public AddComplexesArgs(string Element, string Complex, int Count = 1, ImmutableArray<string>? Names = null)
	{
		// Element and Complex are stored as passed, with no check for null or empty.
		this.Element = Element;
		this.Complex = Complex;
		// Count defaults to 1 and must be at least 1. Zero or negative values are stored as given,
		// so the caller must respect this rule.
		this.Count = Count;
		// A null Names means no identifiers were supplied. When Names is given, its length must be
		// at least Count; for example, Count = 3 needs three or more names. A non-null value may
		// still wrap a default ImmutableArray, which is not the same as null.
		this.Names = Names;
	}
}
