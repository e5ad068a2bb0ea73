using System;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// The MethodItem clas.
    /// </summary>
    public sealed class MethodItem
    {
        /// <summary>
        /// Gets the <see cref="MethodInfo"/>.
        /// </summary>
        public MethodInfo Info { get; set; }

        /// <summary>
        /// Gets the delegate type of the method.
        /// </summary>
        public Type DelegateType { get; set; }

        /// <summary>
        /// Gets the method name.
        /// </summary>
        public string Name => Info.Name;

        /// <summary>
        /// Gets the return type.
        /// </summary>
        public Type ReturnType => Info.ReturnType;

        /// <summary>
        /// Gets the index of the method in the VTable.
        /// </summary>
        public int Index { get; set; }
    }
}
