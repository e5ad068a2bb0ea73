using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// The readers of the attachments by the file extensions they handle.
/// </summary>
internal sealed class AttachmentReaders
{
    /// <summary>
    /// Keys are lower-cased extensions; each maps to the last reader that listed it.
    /// </summary>
    private readonly ConstantDictionary<string, IDocumentReader> _readers;

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachmentReaders"/> class.
    /// </summary>
    /// <param name="chatReaders">The readers of the chat.</param>
    /// <param name="productReaders">The readers of the product.</param>
    /// <param name="maxCharacters">The size limit of the extracted text.</param>
    /// <param name="log">The chat log.</param>
    public AttachmentReaders(ImmutableArray<IDocumentReader> chatReaders, ImmutableArray<IAttachmentReader> productReaders, int maxCharacters, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!chatReaders.IsDefault);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!productReaders.IsDefault);
        Guard.ThrowIf.Argument.IsNull(log);

        Dictionary<string, IDocumentReader> readers = new();
        // Chat readers come first and product readers after them, so a product reader that claims
        // an extension the chat already handles replaces the chat reader for it.
        foreach (IDocumentReader reader in chatReaders.Concat<IDocumentReader>(ValidReaders(productReaders, log).Select(reader => new ProductDocumentReader(reader, maxCharacters))))
        {
            // The key is lower-cased with invariant culture, so ".TXT" and ".txt" land on one
            // entry and the later reader wins.
            foreach (string extension in reader.Extensions)
                readers[extension.ToLowerInvariant()] = reader;
        }
        _readers = readers.ToConstantDictionary(pair => pair.Key, pair => pair.Value);
        // Ordinal order keeps the list the same whatever the current culture.
        Extensions = readers.Keys.OrderBy(extension => extension, StringComparer.Ordinal).ToImmutableArray();
    }

    /// <summary>
    /// The extensions of the readers, lower-cased and sorted.
    /// </summary>
    public ImmutableArray<string> Extensions { get; }

    /// <summary>The reader of a file by its extension, or null when no reader takes that extension.</summary>
    /// <param name="path">The file or its name.</param>
    public IDocumentReader? Find(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        return _readers.TryGetValue(System.IO.Path.GetExtension(path).ToLowerInvariant(), out IDocumentReader? reader) ? reader : null;
    }

    /// <summary>
    /// A rejected reader is logged and skipped instead of failing the whole set, so one bad product
    /// reader does not block the others.
    /// </summary>
    private static IEnumerable<IAttachmentReader> ValidReaders(ImmutableArray<IAttachmentReader> readers, IChatLog log)
    {
        foreach (IAttachmentReader reader in readers)
        {
            if (IsValid(reader, out string problem))
                yield return reader;
            else
                log.Write(problem);
        }
    }

    /// <summary>
    /// Returns false with a message for a null reader, a default extension list or any extension
    /// that fails FileExtension.IsValid; on success the message is empty.
    /// </summary>
    private static bool IsValid(IAttachmentReader? reader, [NotNullWhen(false)] out string? problem)
    {
        if (reader is null)
        {
            problem = "A null attachment reader is skipped.";
            return false;
        }

        string kind = reader.GetType().Name;
        // A default array would throw in FirstOrDefault below, so it is rejected first.
        if (reader.Extensions.IsDefault)
        {
            problem = $"The attachment reader '{kind}' is skipped: it has no extensions.";
            return false;
        }

        string? invalid = reader.Extensions.FirstOrDefault(extension => !FileExtension.IsValid(extension));
        problem = invalid is null ? "" : $"The attachment reader '{kind}' is skipped: the extension '{invalid}' must start with a dot and have a name.";
        return invalid is null;
    }
}
