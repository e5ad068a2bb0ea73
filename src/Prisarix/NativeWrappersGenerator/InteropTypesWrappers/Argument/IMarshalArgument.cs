using System;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument
{
    /// <summary>
    /// IMarshalArgument
    /// </summary>
    public interface IMarshalArgument
    {
        /// <summary>
        /// Gets the type of the argument.
        /// </summary>
        /// <value>
        /// The type of the argument.
        /// </value>
        Type ArgumentType { get; }

        /// <summary>
        /// Puts the argument on stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        void PutArgumentOnStack(ILGenerator ilGenerator);

        /// <summary>
        /// Picks up argument from stack.
        /// </summary>
        /// <param name="ilGenerator">The il generator.</param>
        void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator);
    }
}
