using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Результат добавления комплекса устройств.
/// </summary>
public sealed record class AddComplexesResult
{
	/// <summary>
	/// Идентиикаторы добавленных структур комплекса устройств в комплекты <see cref="IDeviceController.Sets"/>(<see cref="DeviceSet.Id"/>).
	/// </summary>
	public ImmutableArray<string> Added { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Added">Идентиикаторы добавленных структур комплекса устройств в комплекты.</param>
	public AddComplexesResult(ImmutableArray<string> Added) => this.Added = Added;
}
