using System;

namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// Tells the wrapper generator how a string parameter or a string field of a native structure
    /// is laid out on the native side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class MarshalAsPrisarixStringAttribute : Attribute
    {
        /// <summary>
        /// Marks the string as a native string object (<see cref="NativeStringType.ArxString"/>).
        /// </summary>
        public MarshalAsPrisarixStringAttribute()
            : this(NativeStringType.ArxString)
        {
        }

        public MarshalAsPrisarixStringAttribute(NativeStringType nativeStringType)
        {
            NativeStringType = nativeStringType;
        }

        public NativeStringType NativeStringType { get; }
    }
}
