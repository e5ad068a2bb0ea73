using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// Machine-readable <see cref="Code"/> decides the client branch; <see cref="Message"/> is for
/// a person and the agent; <see cref="Hints"/> give a concrete next step (i.e. candidates).
/// </summary>
public sealed record BridgeError(
    string Code,
    string Message,
    ImmutableArray<string> Hints);
