using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field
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
        /// Picks up field from stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        /// <param name="generatedFieldInfo">The generated field information.</param>
        /// <param name="generatedStructure">The generated structure.</param>
        void PickUpFieldFromStack(
            ILGenerator ilGenerator,
            FieldInfo generatedFieldInfo,
            LocalBuilder generatedStructure);
    }
}
