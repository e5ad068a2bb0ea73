using System;

namespace Prisarix.ASU.Core.ProjectModel.Settings;

/// <summary>
/// Настройки проекта по умолчанию: постоянные резервы, событие изменения
/// не возникает.
/// </summary>
public sealed class DefaultProjectSettings : IProjectSettings
{
    /// <summary>
    /// Резерв адресного пространства по умолчанию.
    /// </summary>
    public const double DefaultAddressReserve = 20.0;

    /// <summary>
    /// Резерв кабеля по умолчанию.
    /// </summary>
    public const double DefaultCableReserve = 10.0;

    /// <summary>
    /// Only one instance exists; the private constructor keeps all callers on Instance.
    /// </summary>
    public static readonly DefaultProjectSettings Instance = new();

    private DefaultProjectSettings() { }

    public double AddressReserve => DefaultAddressReserve;

    public double CableReserve => DefaultCableReserve;

    /// <summary>Значения по умолчанию не меняются — событие не возникает.</summary>
    public event EventHandler Changed
    {
        // The accessors ignore handlers instead of storing them, so subscribing holds no reference
        // and the event never fires.
        add { }
        remove { }
    }
}
