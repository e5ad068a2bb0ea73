using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Помещение: номер/имя/территория, контур и размещённое оборудование.
/// </summary>
public sealed record RoomView(
    string Number,
    string Name,
    string Territory,
    RoomFrame Frame,
    ImmutableArray<string> Placed);
