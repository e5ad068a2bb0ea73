using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Результат добавления в модель одного и более одинаковых устройств.
/// </summary>
public sealed record class AddDeviceResult
{
	/// <summary>
	/// Идентификаторы группы устройств.
	/// </summary>
	public ImmutableArray<string> Added { get; init; }

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="Added">Идентификаторы добавленных групп устройств.</param>
	public AddDeviceResult(ImmutableArray<string> Added) => this.Added = Added;
}
