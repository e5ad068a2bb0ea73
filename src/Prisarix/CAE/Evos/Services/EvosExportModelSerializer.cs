/*
 * Registers a serializer component whose work is done by an inner serializer built from the
 * injected DTO converter provider, writing an exchange model either to a stream or to a file path.
 */
using System.IO;
using Evos.Api.Model;
using Evos.Api.Model.Serialization;
using Evos.Api.Model.Serialization.Interfaces;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

/// <summary>
/// With a per-call lifetime, each resolution constructs a new wrapper and therefore a new inner
/// serializer.
/// </summary>
[Component(
    Interface = typeof(IExchangeModelSerializer),
    Lifetime = LifeTime.PerCall)]
internal sealed class EvosExportModelSerializer : IExchangeModelSerializer
{
    readonly IExchangeModelSerializer _inner;

    public EvosExportModelSerializer(IDtoConvertersProvider dtoSerializerProvider)
    {
        // A null provider throws here, before the factory is reached.
        Guard.ThrowIf.Argument.IsNull(dtoSerializerProvider, nameof(dtoSerializerProvider));

        // The inner serializer is created once per instance, and both overloads delegate to it
        // unchanged.
        _inner = ExchangeModelSerializerFactory.CreateSerializer(dtoSerializerProvider);
    }

    public void Serialize(IReadOnlyExchangeModel model, Stream stream)
    {
        _inner.Serialize(model, stream);
    }

    public void Serialize(IReadOnlyExchangeModel model, string fileFullPath)
    {
        _inner.Serialize(model, fileFullPath);
    }
}
