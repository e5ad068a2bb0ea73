using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// The model client of GigaChat, over the OpenAI-compatible chat completions endpoint.
/// </summary>
internal sealed class GigaChatClient : IModelClient
{
    private readonly GigaChatConnection _connection;
    private readonly GigaChatModelOptions _options;
    private readonly ImagePreparation _images;
    private readonly GigaChatRequestWriter _requestWriter;
    private readonly Uri _endpoint;
    private readonly TimeSpan _streamIdleTimeout;

    public GigaChatClient(
        GigaChatConnection connection,
        GigaChatModelOptions options,
        ImagePreparation images,
        TimeSpan streamIdleTimeout)
    {
        ThrowIf.Argument.IsNull(connection);
        ThrowIf.Argument.IsNull(options);
        ThrowIf.Argument.IsNull(images);

        _connection = connection;
        _options = options;
        _images = images;
        _requestWriter = new GigaChatRequestWriter(options);
        _streamIdleTimeout = streamIdleTimeout;
        // Trimming the trailing slash keeps the path from doubling it whether or not the base
        // address ends with one.
        _endpoint = new Uri(connection.BaseAddress.AbsoluteUri.TrimEnd('/') + "/chat/completions");
    }

    /// <inheritdoc />
    public async IAsyncEnumerable<ModelEvent> StreamAsync(
        ModelRequest request,
        [System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(request);

        // GigaChat accepts an image only as a file already uploaded to the service, so each image is put there first
        // and the chat names it by the identifier the upload hands back; the request writer, which is synchronous,
        // only ever sees that identifier.
        ImmutableArray<ChatImage> images = _requestWriter.ImagesOf(request);
        // The builder is sized to the image count so that MoveToImmutable below, which needs count
        // equal to capacity, succeeds.
        var identifiers = ImmutableArray.CreateBuilder<string>(images.Length);
        // Uploads run one after another, so the identifiers keep the order of the images they
        // stand for.
        foreach (ChatImage image in images)
        {
            string identifier = await _connection.Files.UploadAsync(image, _images, cancellationToken).ConfigureAwait(false);
            identifiers.Add(identifier);
        }

        string body = _requestWriter.Write(request, identifiers.MoveToImmutable());

        HttpResponseMessage response = await _connection.SignIn.SendAsync(
            () => CreateMessage(body, request.Conversation),
            cancellationToken).ConfigureAwait(false);

        // The response is disposed only after the stream has been read through or abandoned, since
        // the events are read off its body.
        using (response)
        {
            if (response.IsSuccessStatusCode is false)
            {
                // A rejected request is read into an exception here and never reaches the stream
                // parser.
                throw await _connection.SignIn.ReadErrorAsync(response, cancellationToken).ConfigureAwait(false);
            }

            await foreach (ModelEvent modelEvent in ModelHttp.ReadModelEventsAsync(
                response,
                _connection.SignIn.ProviderId,
                new GigaChatStreamParser(_options.Model),
                _streamIdleTimeout,
                cancellationToken).ConfigureAwait(false))
            {
                yield return modelEvent;
            }
        }
    }

    private HttpRequestMessage CreateMessage(string body, Guid conversation)
    {
        var message = new HttpRequestMessage(HttpMethod.Post, _endpoint)
        {
            Content = new StringContent(body, System.Text.Encoding.UTF8, "application/json"),
        };

        // The message advertises which chat this request belongs to, so that the service can relate it to the
        // files uploaded for that chat.
        if (conversation != Guid.Empty)
        {
            // The header value goes out unvalidated; a Guid string is plain ASCII.
            message.Headers.TryAddWithoutValidation("X-Session-ID", conversation.ToString());
        }

        return message;
    }
}
