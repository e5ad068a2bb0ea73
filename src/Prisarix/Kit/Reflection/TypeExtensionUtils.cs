using System.Collections.Generic;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Access to the one register of extension types of the application.
    /// </summary>
    public static class TypeExtensionUtils
    {
        /// <summary>
        /// The register of extension types.
        /// </summary>
        public static IExtensionTypesService ExtensionTypesService { get; } = new ExtensionTypeRegister();

        /// <summary>
        /// The extension values the register holds for <paramref name="o"/> (see
        /// <see cref="IExtensionTypesService.GetExtensionValues"/>).
        /// </summary>
        public static IEnumerable<object> GetExtensionValues(this object o)
            => ExtensionTypesService.GetExtensionValues(o);

        /// <summary>
        /// Whether <paramref name="o"/> is itself a value of an installed extension type (see
        /// <see cref="IExtensionTypesService.IsExtension"/>).
        /// </summary>
        public static bool IsExtension(this object o)
            => ExtensionTypesService.IsExtension(o);
    }
}
