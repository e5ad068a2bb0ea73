/*
 * Gives the chat one attachment loader that follows the current settings, for both file paths and
 * in-memory images. The product's readers are fetched once at construction, while the loader, made
 * of the built-in text, docx, xlsx and pdf readers plus those product readers, is built lazily and
 * rebuilt whenever the configuration hands out a different settings object. Each read or prepare
 * call links the caller's token with the host's shutdown token, so either one cancels the work.
 */
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// The chat attachments.
/// </summary>
internal sealed class ChatAttachments
{
    private readonly ChatConfiguration _configuration;
    private readonly ChatHost _host;
    private readonly ImmutableArray<IAttachmentReader> _productReaders;
    /// <summary>
    /// Holds the loader together with the settings instance it was built from; it stays null until
    /// the first call to GetLoader.
    /// </summary>
    private LoaderOfSettings? _loader;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChatAttachments"/> class.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <param name="configuration">The configuration.</param>
    /// <param name="host">The host.</param>
    public ChatAttachments(IChatProduct product, ChatConfiguration configuration, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(host);

        _configuration = configuration;
        _host = host;
        // Done once here, so a product whose readers throw or are uninitialized is logged a single
        // time and then contributes no readers.
        _productReaders = ReadersOf(product, host.Log);
    }

    /// <summary>
    /// Gets the extensions of the available readers.
    /// </summary>
    public ImmutableArray<string> Extensions => GetLoader().Extensions;

    /// <summary>
    /// Loads the attachment at the specified path.
    /// </summary>
    /// <param name="path">A path to a file.</param>
    /// <param name="cancellationToken">The cancellation level.</param>
    public async Task<Attachment> ReadAsync(string path, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        // May rebuild the loader first, so the extensions and limits used are those of the
        // settings current at this call.
        AttachmentLoader loader = GetLoader();
        using CancellationTokenSource cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _host.Shutdown);
        // The linked token fires on either the caller's cancellation or host shutdown; its source
        // is disposed only after the awaited load finishes.
        return await loader.LoadAsync(path, cancellation.Token).ConfigureAwait(false);
    }

    /// <summary>
    /// Prepares an attachment from an image.
    /// </summary>
    /// <param name="name">The name shown to the user.</param>
    /// <param name="source">The image in one of the supported source formats.</param>
    /// <param name="cancellationToken">The cancellation level.</param>
    public async Task<Attachment> PrepareImageAsync(string name, ImmutableArray<byte> source, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!source.IsDefault);

        // As in ReadAsync, the loader reflects the settings current at this call, and the linked
        // token below also cancels on host shutdown.
        AttachmentLoader loader = GetLoader();
        using CancellationTokenSource cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _host.Shutdown);
        return await loader.PrepareAsync(name, source, cancellation.Token).ConfigureAwait(false);
    }

    private static ImmutableArray<IAttachmentReader> ReadersOf(IChatProduct product, IChatLog log)
    {
        // A product that does not implement the readers interface simply adds nothing to the
        // built-in readers.
        if (product is not IProductAttachmentReaders readers)
            return ImmutableArray<IAttachmentReader>.Empty;

        // Any exception from the product's property is logged and treated as no readers, so the
        // built-in readers keep working.
        try
        {
            ImmutableArray<IAttachmentReader> result = readers.AttachmentReaders;
            // A default array would be rejected by the guard in AttachmentReaders, so it is
            // replaced with an empty one here.
            if (!result.IsDefault)
                return result;

            log.Write("The product attachment readers are not initialized.");
        }
        catch (Exception exception)
        {
            log.Write($"The product attachment readers are not available: {exception}");
        }
        return ImmutableArray<IAttachmentReader>.Empty;
    }

    private AttachmentLoader GetLoader()
    {
        ChatSettings settings = _configuration.Current;
        // Compares by reference: a new settings object with identical values still triggers a
        // rebuild, and an unchanged object reuses the cached loader.
        if (_loader is null || !ReferenceEquals(_loader.Settings, settings))
            _loader = new LoaderOfSettings(settings, CreateLoader(settings));
        return _loader.Loader;
    }

    private AttachmentLoader CreateLoader(ChatSettings settings)
    {
        AttachmentOptions options = settings.Attachments;
        // Order matters because AttachmentReaders maps each extension to the last reader that
        // claims it, and product readers are appended after these, so a product reader overrides a
        // built-in one for the same extension.
        ImmutableArray<IDocumentReader> chatReaders = ImmutableArray.Create<IDocumentReader>(
            new TextAttachmentReader(options.TextExtensions, options.MaxCharacters),
            new DocxAttachmentReader(settings.Texts.AttachedImages, options.DocumentImagesMaxBytes, options.MaxImagePixels, options.MaxUnpackedBytes, options.MaxCharacters),
            new XlsxAttachmentReader(options.MaxUnpackedBytes, options.MaxCharacters),
            new PdfAttachmentReader(settings.Texts.AttachedImages, options.DocumentImagesMaxBytes, options.MaxImagePixels, options.MaxCharacters));
        ImagePreparation preparation = new(_host.ImageCodec, options);
        return new AttachmentLoader(new AttachmentReaders(chatReaders, _productReaders, options.MaxCharacters, _host.Log), preparation, options, _host.Log);
    }

    /// <summary>
    /// Pairs a loader with the settings it came from, for the reference check in GetLoader.
    /// </summary>
    private sealed record LoaderOfSettings(ChatSettings Settings, AttachmentLoader Loader);
}
