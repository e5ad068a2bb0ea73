using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In.Field
{
    /// <summary>
    /// IInternalField
    /// </summary>
    internal interface IInternalField
    {
        /// <summary>
        /// Gets the field information.
        /// </summary>
        /// <value>
        /// The field information.
        /// </value>
        LightFieldInfo FieldInfo { get; }
        /// <summary>
        /// Puts the field on stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <param name="originalFieldInfo">The original field information.</param>
        void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo);
    }
}
