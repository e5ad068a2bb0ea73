using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Takes a file that is chosen by the user into a form that can be tied to a prompt.
/// </summary>
/// <remarks>
/// <para>
/// A file that a document reader handles goes into the prompt as extracted text, and an image goes in as it is
/// prepared. Reading runs off the calling thread and can be stopped by the cancellation token.
/// </para>
/// </remarks>
internal sealed class AttachmentLoader
{
    /// <summary>Indicates that another program has the file open and is writing it.</summary>
    private const int SharingViolation = unchecked((int)0x80070020);

    /// <summary>Indicates that another program has a byte range of the file locked.</summary>
    private const int LockViolation = unchecked((int)0x80070021);

    private readonly AttachmentReaders _readers;
    private readonly ImagePreparation _images;
    private readonly AttachmentOptions _options;
    private readonly IChatLog _log;

    /// <summary>
    /// Initializes a new loader.
    /// </summary>
    /// <param name="readers">The readers of documents.</param>
    /// <param name="images">The preparation of images.</param>
    /// <param name="options">The limits of attaching.</param>
    /// <param name="log">The place where the internal cause of a problem is written.</param>
    public AttachmentLoader(
        AttachmentReaders readers,
        ImagePreparation images,
        AttachmentOptions options,
        IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(readers);
        Guard.ThrowIf.Argument.IsNull(images);
        Guard.ThrowIf.Argument.IsNull(options);
        Guard.ThrowIf.Argument.IsNull(log);

        _readers = readers;
        _images = images;
        _options = options;
        _log = log;

        // The image extensions are lowered, so that each case of an extension is the same extension.
        Extensions = readers.Extensions
            .Concat(options.ImageExtensions.Select(extension => extension.ToLowerInvariant()))
            .Distinct()
            .OrderBy(extension => extension, StringComparer.Ordinal)
            .ToImmutableArray();
    }

    /// <summary>
    /// Gets the extensions that can be tied to a prompt, in one case each.
    /// </summary>
    public ImmutableArray<string> Extensions { get; }

    /// <summary>
    /// Takes a file into a form that can be tied to a prompt.
    /// </summary>
    /// <param name="path">The file.</param>
    /// <param name="cancellationToken">The token that stops the collection.</param>
    /// <returns>The attachment.</returns>
    /// <exception cref="AttachmentException">The file has no format that can be read, is too large, or otherwise cannot be read.</exception>
    public async Task<Attachment> LoadAsync(string path, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        var name = Path.GetFileName(path);
        var reader = _readers.Find(path);

        if (reader != null)
        {
            var document = await GuardAsync(
                    name,
                    () => ReadFileAsync(path, name, stream => reader.ReadAsync(stream, cancellationToken)),
                    cancellationToken)
                .ConfigureAwait(false);

            // Blank text is rejected rather than sending an empty attachment.
            if (string.IsNullOrWhiteSpace(document.Text))
            {
                // A document that opens but holds nothing is a way of sending nothing instead of the file.
                throw new AttachmentException(name, AttachmentProblem.NoText);
            }

            return new Attachment(name, document.Text, document.OmittedLength)
            {
                DocumentImages = document.Images,
            };
        }

        // Image extensions are compared without regard to case, matching the lowered list.
        if (!_options.ImageExtensions.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase))
        {
            throw new AttachmentException(name, AttachmentProblem.Unsupported);
        }

        return await GuardAsync(
                name,
                () => ReadFileAsync(
                    path,
                    name,
                    async stream => ImageAttachment(name, await ReadAllAsync(stream, cancellationToken).ConfigureAwait(false), cancellationToken)),
                cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Takes an image that is already in memory into a form that can be tied to a prompt.
    /// </summary>
    /// <param name="name">The name of the image.</param>
    /// <param name="source">The bytes of the image.</param>
    /// <param name="cancellationToken">The token that stops the encoding.</param>
    /// <returns>The attachment.</returns>
    /// <exception cref="AttachmentException">The image cannot be prepared.</exception>
    public Task<Attachment> PrepareAsync(
        string name,
        ImmutableArray<byte> source,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!source.IsDefault);

        return GuardAsync(name, () => Task.FromResult(ImageAttachment(name, source, cancellationToken)), cancellationToken);
    }

    /// <summary>
    /// Gets the problem of a failed file.
    /// </summary>
    /// <param name="exception">The cause.</param>
    /// <returns>The problem.</returns>
    private static AttachmentProblem ProblemOf(Exception exception) => exception switch
    {
        ProtectedFileException => AttachmentProblem.Protected,
        ImageTooLargeException => AttachmentProblem.ImageTooLarge,
        PackageTooLargeException => AttachmentProblem.TooLargeUnpacked,
        IOException failure when failure.HResult is SharingViolation or LockViolation => AttachmentProblem.Busy,
        _ => AttachmentProblem.Unreadable,
    };

    /// <summary>
    /// Reads a whole file that fits the limit into memory.
    /// </summary>
    /// <param name="stream">The file.</param>
    /// <param name="cancellationToken">The token that stops the reading.</param>
    /// <returns>The bytes of the file.</returns>
    private static async Task<ImmutableArray<byte>> ReadAllAsync(Stream stream, CancellationToken cancellationToken)
    {
        // The stream length is already checked against the file limit, so the cast to int holds
        // for any limit below two gigabytes.
        using var memory = new MemoryStream((int)stream.Length);
        await stream.CopyToAsync(memory, cancellationToken).ConfigureAwait(false);
        // The buffer is used without copying to an exact-size array, taking only its written
        // length, since its capacity can exceed the content.
        return ImmutableArray.Create(memory.GetBuffer(), 0, (int)memory.Length);
    }

    /// <summary>
    /// Runs a reading, turning the failure of it into an attachment failure.
    /// </summary>
    /// <typeparam name="T">The type of the result.</typeparam>
    /// <param name="name">The name of the file.</param>
    /// <param name="read">The reading.</param>
    /// <param name="cancellationToken">The token that is passed to the reading.</param>
    /// <returns>The result of the reading.</returns>
    /// <remarks>
    /// <para>
    /// The cancellation of the collection is passed through unchanged, for a file that was stopped is not a failure
    /// of that file. The cause of a failure is written to the log.
    /// </para>
    /// </remarks>
    private async Task<T> GuardAsync<T>(string name, Func<Task<T>> read, CancellationToken cancellationToken)
    {
        try
        {
            // The reading runs on the thread pool, so parsing and image work never hold the
            // calling thread.
            return await Task.Run(read, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception failure) when (failure is not AttachmentException &&
                                        (failure is not OperationCanceledException || !cancellationToken.IsCancellationRequested))
        {
            _log.Write($"The file '{name}' is not read: {failure}");
            // Only the classified problem reaches the user, while the whole exception is logged
            // above.
            throw new AttachmentException(name, ProblemOf(failure), failure);
        }
    }

    /// <summary>
    /// Opens a file that fits the limit, and gives it to a reading.
    /// </summary>
    /// <typeparam name="T">The type of the result.</typeparam>
    /// <param name="path">The file.</param>
    /// <param name="name">The name of the file.</param>
    /// <param name="read">The reading.</param>
    /// <returns>The result of the reading.</returns>
    private async Task<T> ReadFileAsync<T>(string path, string name, Func<Stream, Task<T>> read)
    {
        // Sharing reading, writing and deletion lets a file that another program holds open still
        // be read; a lock that is refused anyway is reported as busy.
        var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        using (file)
        {
            // The size is checked before reading, so an oversized file is never loaded into
            // memory.
            if (file.Length > _options.MaxFileBytes)
            {
                throw new AttachmentException(name, AttachmentProblem.TooLarge);
            }

            return await read(file).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Makes an attachment of a prepared image.
    /// </summary>
    /// <param name="name">The name of the image.</param>
    /// <param name="source">The image as read.</param>
    /// <param name="cancellationToken">The token that stops the preparation.</param>
    /// <returns>The attachment.</returns>
    private Attachment ImageAttachment(string name, ImmutableArray<byte> source, CancellationToken cancellationToken) =>
        new(name, "", 0) { Images = ImmutableArray.Create(_images.Prepare(source, cancellationToken)) };
}
