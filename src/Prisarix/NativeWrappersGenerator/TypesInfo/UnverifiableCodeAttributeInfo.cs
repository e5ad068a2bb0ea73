/*
 * Supplies the parameterless constructor of UnverifiableCodeAttribute for marking generated code.
 */
using System;
using System.Reflection;
using System.Security;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal static class UnverifiableCodeAttributeInfo
    {
        /// <summary>
        /// Resolved again on each access, and Guard throws if the constructor cannot be found.
        /// </summary>
        internal static ConstructorInfo ConstructorInfo
        {
            get
            {
                var unverifiableCodeAttributeConstructorInfo = typeof(UnverifiableCodeAttribute).GetConstructor(Type.EmptyTypes);
                Guard.ThrowIf.Variable.IsNull(unverifiableCodeAttributeConstructorInfo, nameof(unverifiableCodeAttributeConstructorInfo));
                return unverifiableCodeAttributeConstructorInfo;
            }
        }
    }
}
