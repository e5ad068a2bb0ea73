using System;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Names a provider of extra property grid buttons for the class. The document menu resolves
    /// <see cref="Provider"/> from the container and skips it when it is not a menu provider.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class PropertyGridMenuProviderAttribute : Attribute
    {
        public PropertyGridMenuProviderAttribute(Type provider)
        {
            Provider = provider;
        }

        /// <summary>
        /// Type of the menu provider.
        /// </summary>
        public Type Provider { get; }
    }
}
