using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Профиль BIM-ASU поверх общего каркаса <b>AI-bridge</b>: каноничное имя
/// реле (<c>AsuMcp.exe</c>) и дескриптор продукта.
/// </summary>
public static class AsuBridge
{
    /// <summary>Каноничное имя реле.</summary>
    public const string Relay = "AsuMcp.exe";

    /// <summary>Подключаемый продукт.</summary>
    public static BridgeProduct Product { get; } =
        new("ASU", "evviVel BIM ASU", 16);
}
