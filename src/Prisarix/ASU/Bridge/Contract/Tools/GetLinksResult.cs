using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Выход <see cref="AsuToolKeys.GetLinks"/>.
/// </summary>
/// <param name="Devices">Срез, отсортированный по тегу.</param>
public sealed record GetLinksResult(ImmutableArray<LinkDeviceView> Devices);
