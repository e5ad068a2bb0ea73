using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <param name="Copies">Имена созданных копий.</param>
public sealed record CopyElementResult(ImmutableArray<string> Copies);
