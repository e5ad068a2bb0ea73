using System;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue
{
    /// <summary>
    /// IMarshalReturnValue
    /// </summary>
    public interface IMarshalReturnValue
    {
        /// <summary>
        /// Gets the type of the return.
        /// </summary>
        /// <value>
        /// The type of the return.
        /// </value>
        Type ReturnType { get; }

        /// <summary>
        /// Gets a value indicating whether [pass return type as parameter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [pass return type as parameter]; otherwise, <c>false</c>.
        /// </value>
        bool PassReturnTypeAsParameter { get; }

        /// <summary>
        /// Puts the return value on stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator);

        /// <summary>
        /// Picks up return value from stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator);
    }
}
