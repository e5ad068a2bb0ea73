using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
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
        /// <param name="elementLocal">The element local.</param>
        /// <param name="originalFieldInfo">The original field information.</param>
        void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo);

        /// <summary>
        /// Deletes the field if need.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        /// <param name="generatedFieldInfo">The generated field information.</param>
        /// <param name="internalStructure">The internal structure.</param>
        void DeleteFieldIfNeed(
            ILGenerator ilGenerator,
            FieldInfo generatedFieldInfo,
            LocalBuilder internalStructure);
    }
}
