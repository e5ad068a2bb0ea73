using System;
using Eldeza.Api.Model.Serializer;
using Evos.Api.Model.Serialization;
using Evos.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// The DTO converters of the repository's value types: those of the exchange model
/// (<see cref="DtoConvertersProviderAccessor.Default"/>), so the server writes a value as the client
/// does.
/// </summary>
public sealed class DtoSerializerProvider : IDtoSerializerProvider
{
    /// <summary> The converter of <paramref name="type"/>, or null when the type has none. </summary>
    public IDtoConverter GetDtoConverter(Type type) => DtoConvertersProviderAccessor.Default.GetDtoConverter(type);
}
