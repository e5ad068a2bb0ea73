namespace Eldeza.Cds.Serialization
{
    /// <summary>
    /// Settings of <see cref="PolymorphicTypeAwareConverterFactory"/>.
    /// </summary>
    public sealed class PolymorphicTypeAwareConverterOptions
    {
        /// <summary>
        /// How the runtime type is named; <see cref="PolymorphicTypeAwareConverterPolicy.IdDisambiguation"/> by default.
        /// </summary>
        public PolymorphicTypeAwareConverterPolicy Policy { get; set; } = PolymorphicTypeAwareConverterPolicy.IdDisambiguation;

        /// <summary>
        /// The name of the property that carries the type; "$type" by default.
        /// </summary>
        public string TypePropertyName { get; set; } = "$type";
    }
}
