namespace System.Runtime.CompilerServices
{
    /// <summary>Indicates whether a type is annotated with nullable reference annotations (`?`) and whether it's otherwise oblivious to nullability (`!`).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>Initializes the attribute with a flag indicating whether the associated type is annotated with nullable reference annotations (`?`), and whether it's otherwise oblivious to nullability (`!`).</summary>
        public NullableAttribute(byte flag)
        {
            // A single flag is stored as a one-element array, so readers always see the same
            // shape.
            NullableFlags = new byte[1] { flag };
        }

        /// <summary>Initializes the attribute with an array of flags indicating whether the associated type is annotated with nullable reference annotations (`?`) and whether it's otherwise oblivious to nullability (`!`).</summary>
        public NullableAttribute(byte[] flags)
        {
            // Stores the array as given, one flag per type position.
            NullableFlags = flags;
        }
    }
}
