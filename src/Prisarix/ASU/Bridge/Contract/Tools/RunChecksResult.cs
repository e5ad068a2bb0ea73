using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Результат run_checks: список проверок.</summary>
public sealed record RunChecksResult(ImmutableArray<CheckView> Checks);
