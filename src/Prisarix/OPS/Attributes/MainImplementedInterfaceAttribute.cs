using System;

namespace Prisarix.OPS.Attributes;

/// <summary>
/// Names the shell interface a device class implements first and how the model creates it; the device
/// creator scans the classes of its assembly for this attribute and maps the interface to the class in
/// every creation mode that DeviceCreateType holds.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class MainImplementedInterfaceAttribute : Attribute
{
    /// <summary>
    /// Registers the interface in every creation mode.
    /// </summary>
    public MainImplementedInterfaceAttribute(Type @interface)
        : this(@interface, DeviceCreateType.All)
    {
    }

    public MainImplementedInterfaceAttribute(Type @interface, DeviceCreateType deviceCreateType)
    {
        Interface = @interface ?? throw new ArgumentNullException(nameof(@interface));
        DeviceCreateType = deviceCreateType;
    }

    /// <summary>
    /// The shell interface the class implements.
    /// </summary>
    public Type Interface { get; }

    /// <summary>
    /// Creation modes the class is registered for; the values combine.
    /// </summary>
    public DeviceCreateType DeviceCreateType { get; }
}
