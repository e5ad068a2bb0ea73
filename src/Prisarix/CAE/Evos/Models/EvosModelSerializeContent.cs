using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Evos.Api.Model;
using Evos.Api.Model.Serialization.Interfaces;

namespace Prisarix.CAE.Evos.Models;

/// <summary>
/// Streams the model straight into the request body through the serializer, without first buffering
/// it into memory.
/// </summary>
internal sealed class EvosModelSerializeContent : HttpContent
{
    #region Fields

    private readonly IReadOnlyExchangeModel _model;
    private readonly IExchangeModelSerializer _serializer;

    #endregion // Fields

    public EvosModelSerializeContent(IReadOnlyExchangeModel model, IExchangeModelSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(serializer);

        _model = model;
        _serializer = serializer;

        Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
    }

    #region Methods

    protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
    {
        // Serialization is synchronous, so it runs on a pool thread to keep the caller from
        // blocking.
        return Task.Run(() =>
        {
            _serializer.Serialize(_model, stream);
        });
    }

#if NET5_0_OR_GREATER
    protected override Task SerializeToStreamAsync(Stream stream, TransportContext context, CancellationToken cancellationToken)
    {
        return Task.Run(() =>
        {
            // Cancellation is checked only before serialization starts; once Serialize is running
            // it is not interrupted.
            cancellationToken.ThrowIfCancellationRequested();
            _serializer.Serialize(_model, stream);
        }, cancellationToken);
    }
#endif

    protected override bool TryComputeLength(out long length)
    {
        // Reporting no length makes HttpClient send the body without a Content-Length, using
        // chunked transfer.
        length = -1;
        return false; // будем считать поток бесконечным, т.к. все равно читаем в него без получения его размера
    }

    #endregion // Methods
}
