/*
 * Supplies the reflection pieces for applying a SecurityPermissionAttribute to generated code.
 */
using System.Reflection;
using System.Security.Permissions;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal static class SecurityPermissionAttributeInfo
    {
        /// <summary>
        /// Looked up on every access; Guard throws if the SecurityAction constructor is not found.
        /// </summary>
        internal static ConstructorInfo ConstructorInfo
        {
            get
            {
                var securityAttribute = typeof(SecurityPermissionAttribute).GetConstructor(new[] { typeof(SecurityAction) });                
                Guard.ThrowIf.Variable.IsNull(securityAttribute, nameof(securityAttribute));
                return securityAttribute;
            }
        }

        /// <summary>
        /// The named-property list holds only SkipVerification.
        /// </summary>
        internal static PropertyInfo[] NamedProperties { get; } =
        {
            typeof(SecurityPermissionAttribute).GetProperty("SkipVerification"),
        };
    }
}
