using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// Uploads images to the provider's files storage, where a request
/// addresses them by file identifier. Identifiers are kept per uploaded
/// image within the key they were uploaded with.
/// </summary>
internal sealed class GigaChatFiles
{
  private readonly GigaChatSignIn _signIn;
  private readonly Uri _endpoint;
  private readonly IApiKeySource _keys;
  /// <summary>
  /// Maps the SHA-256 hex of an image's bytes to the file id the provider returned, so identical
  /// images are uploaded once per key.
  /// </summary>
  private readonly Dictionary<string, string> _uploaded = new(StringComparer.Ordinal);
  /// <summary>
  /// SHA-256 hex of the key the cached ids belong to; null until the first upload, so the first
  /// call always clears and records it.
  /// </summary>
  private string _uploadedWith;
  /// <summary>
  /// Guards the cache and its key fingerprint, which the clients sharing the connection reach at once.
  /// </summary>
  private readonly object _gate = new();

  /// <summary>
  /// Creates the uploader for a provider endpoint.
  /// </summary>
  /// <param name="signIn">The provider connection.</param>
  /// <param name="baseAddress">The provider endpoint.</param>
  /// <param name="keys">The current key.</param>
  public GigaChatFiles( GigaChatSignIn signIn, Uri baseAddress, IApiKeySource keys )
  {
    Guard.ThrowIf.Argument.IsNull( signIn );
    Guard.ThrowIf.Argument.IsNull( baseAddress );
    Guard.ThrowIf.Argument.IsNull( keys );

    _signIn = signIn;
    _endpoint = new Uri( baseAddress.AbsoluteUri.TrimEnd( '/' ) + "/files" );
    _keys = keys;
  }

  /// <summary>
  /// Uploads the image and returns its file identifier.
  /// </summary>
  /// <param name="image">The image.</param>
  /// <param name="images">Prepares the format the provider reads.</param>
  /// <param name="cancellationToken">The cancellation token.</param>
  public async Task<string> UploadAsync( ChatImage image, ImagePreparation images, CancellationToken cancellationToken )
  {
    Guard.ThrowIf.Argument.IsNull( image );
    Guard.ThrowIf.Argument.IsNull( images );

    // The hash is taken over the original bytes, before any conversion, so the same source image
    // hits the cache even when it is sent as PNG.
    var hash = await Task.Run( () => Convert.ToHexString( System.Security.Cryptography.SHA256.HashData( image.Data.AsSpan() ) ), cancellationToken )
                         .ConfigureAwait( false );

    // Runs before the cache lookup: ids from another key are dropped so a changed key never reuses
    // a file it did not upload.
    string uploadedWith;
    lock( _gate )
    {
      ForgetUploadsOfOtherKey();
      uploadedWith = _uploadedWith;

      if( _uploaded.TryGetValue( hash, out var known ) )
      {
        return known;
      }
    }

    // GIF and WebP are converted off the calling thread; other formats are sent unchanged.
    var upload = await Task.Run( () => ToSupportedFormat( image, images ), cancellationToken ).ConfigureAwait( false );

    // A factory is passed rather than a message, so the connection can build a fresh request if it
    // sends more than once.
    using var response = await _signIn.SendAsync( () => CreateMessage( upload ), cancellationToken ).ConfigureAwait( false );
    if( !response.IsSuccessStatusCode )
    {
      throw await _signIn.ReadErrorAsync( response, cancellationToken ).ConfigureAwait( false );
    }

    var id = await ReadIdAsync( response, cancellationToken ).ConfigureAwait( false );

    // Only a successful upload with a non-empty id is cached; failures throw above and leave the
    // cache unchanged. An upload that outlived a change of key is not cached under the new key.
    lock( _gate )
    {
      if( string.Equals( uploadedWith, _uploadedWith, StringComparison.Ordinal ) )
      {
        _uploaded[hash] = id;
      }
    }

    return id;
  }

  private static ChatImage ToSupportedFormat( ChatImage image, ImagePreparation images )
  {
    // GIF and WebP are treated as possibly animated and are always converted to PNG, whether or
    // not the file is actually animated.
    var animated = image.MediaType is "image/gif" or "image/webp";
    if( !animated )
    {
      return image;
    }

    return images.ToPng( image );
  }

  private void ForgetUploadsOfOtherKey()
  {
    // A missing key counts as the empty string, so all key-less uploads share one fingerprint.
    var key = _keys.GetKey( _signIn.ProviderId ) ?? "";
    // Only a hash of the key is kept, so the key text itself is not held by this object.
    var fingerprint = Convert.ToHexString( System.Security.Cryptography.SHA256.HashData( System.Text.Encoding.UTF8.GetBytes( key ) ) );
    if( !string.Equals( fingerprint, _uploadedWith, StringComparison.Ordinal ) )
    {
      _uploaded.Clear();
      _uploadedWith = fingerprint;
    }
  }

  private HttpRequestMessage CreateMessage( ChatImage image )
  {
    ByteArrayContent? content = null;
    StringContent? purpose = null;
    try
    {
      var data = new ByteArrayContent( image.Data.ToArray() );
      data.Headers.ContentType = new MediaTypeHeaderValue( image.MediaType );
      content = data;

      purpose = new StringContent( "general" );

      // Ownership passes to the form once the parts are added; the locals are nulled below so the
      // finally block disposes them only if something throws first.
      var form = new MultipartFormDataContent();
      form.Add( content, "file", image.GetFileName() );
      form.Add( purpose, "purpose" );

      content = null;
      purpose = null;

      return new HttpRequestMessage( HttpMethod.Post, _endpoint ) { Content = form };
    }
    finally
    {
      content?.Dispose();
      purpose?.Dispose();
    }
  }

  private async Task<string> ReadIdAsync( HttpResponseMessage response, CancellationToken cancellationToken )
  {
    string body;
    try
    {
      body = await response.Content.ReadAsStringAsync( cancellationToken ).ConfigureAwait( false );
    }
    catch( Exception error ) when( error is HttpRequestException or IOException )
    {
      throw new ModelProviderException( $"The connection to provider '{_signIn.ProviderId}' failed: {error.Message}", error );
    }

    try
    {
      // A missing or null "id" ends up as an empty id and is reported as "no file id"; a
      // non-string "id" throws InvalidOperationException and is reported as unreadable.
      var id = JsonNode.Parse( body )?["id"]?.GetValue<string>();
      if( string.IsNullOrEmpty( id ) )
      {
        throw new ModelProviderException( $"Provider '{_signIn.ProviderId}' returned no file id." );
      }

      return id;
    }
    catch( Exception error ) when( error is System.Text.Json.JsonException or InvalidOperationException or FormatException )
    {
      throw new ModelProviderException( $"Provider '{_signIn.ProviderId}' returned an unreadable file id.", error );
    }
  }
}
