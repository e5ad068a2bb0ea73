using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field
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
