namespace Eldeza.Cds.Serialization
{
    /// <summary>
    /// How <see cref="PolymorphicTypeAwareConverterFactory"/> names the runtime type of a value in
    /// its "$type" property.
    /// </summary>
    public enum PolymorphicTypeAwareConverterPolicy
    {
        /// <summary>
        /// The short type name with its generic arguments ("Circle", "Box&lt;Int32&gt;"); the full
        /// name (namespace included) only where two candidate types share the short name.
        /// </summary>
        IdDisambiguation,

        /// <summary>
        /// The short type name without generic arguments at all ("Box"); on reading, a generic type
        /// takes the generic arguments of the declared type.
        /// </summary>
        DonTUseGenericArgumentsAtAll,
    }
}
