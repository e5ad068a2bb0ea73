using Evos.Api.Model.Serialization;

namespace Eldeza.Api.Model.Serializer;

/// <summary>
/// Gives the DTO converter of a value type of the repository (a matrix, a position, a colour), by
/// which the value is written to and read from the data the CDS clients exchange.
/// </summary>
public interface IDtoSerializerProvider : IDtoConvertersProvider
{
}
