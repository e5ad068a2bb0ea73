using System.Text.Json;

namespace Eldeza.Cds.Serialization.Output
{
    /// <summary>
    /// The converters that the results of the Evos API (Evos.Api.Model.Output) need to travel as JSON.
    /// </summary>
    public static class EvosOutputJsonConverters
    {
        /// <summary>
        /// Adds the converters to <paramref name="options"/>, after the ones it already has. Add a
        /// <see cref="SimpleExceptionConverter"/> and a string enum converter too, as the results
        /// carry an exception and enum states.
        /// </summary>
        public static void AddTo(JsonSerializerOptions options)
        {
            Guard.ThrowIf.Argument.IsNull(options, nameof(options));
            options.Converters.Add(new OperationResultJsonConverterFactory());
        }
    }
}
