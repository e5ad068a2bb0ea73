namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Один кабельный участок без координат и внутреннего идентификатора.</summary>
public sealed record CableRunView(
    string  Number,
    string  From,
    string  To,
    double? Metres,
    double? WithReserve,
    double? Manual,
    string  State);
