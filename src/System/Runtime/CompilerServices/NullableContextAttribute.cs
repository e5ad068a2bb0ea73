namespace System.Runtime.CompilerServices
{
    /// <summary>Indicates whether a method is annotated with nullable reference annotations (`?`) and whether it's otherwise oblivious to nullability (`!`).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>Initializes the attribute with a flag indicating whether the associated type is annotated with nullable reference annotations (`?`) and whether it's otherwise oblivious to nullability (`!`).</summary>
        public NullableContextAttribute(byte flag)
        {
            // Default nullability for members inside this scope that carry no own
            // NullableAttribute.
            Flag = flag;
        }
    }
}
