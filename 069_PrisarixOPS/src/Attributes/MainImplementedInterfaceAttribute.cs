using System;

namespace Prisarix.OPS.Attributes
{
    /// <summary>
    /// Names the device interface that a class implements for the model device creator, and the
    /// ways the creator may make the class for it. The creator reads the first such attribute a
    /// class itself declares.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class MainImplementedInterfaceAttribute : Attribute
    {
        /// <param name="interface">The device interface the class implements.</param>
        /// <param name="deviceCreateType">The ways the class may be made.</param>
        public MainImplementedInterfaceAttribute(Type @interface, DeviceCreateType deviceCreateType = DeviceCreateType.All)
        {
            Interface = @interface ?? throw new ArgumentNullException(nameof(@interface));
            DeviceCreateType = deviceCreateType;
        }

        /// <summary>
        /// The device interface the class implements.
        /// </summary>
        public Type Interface { get; }

        /// <summary>
        /// The ways the class may be made.
        /// </summary>
        public DeviceCreateType DeviceCreateType { get; }
    }
}
