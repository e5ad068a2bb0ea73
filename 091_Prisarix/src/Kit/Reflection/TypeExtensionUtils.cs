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
    }
}
