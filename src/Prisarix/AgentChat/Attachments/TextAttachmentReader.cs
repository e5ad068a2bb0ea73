using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Reads the text of a text document.</summary>
internal sealed class TextAttachmentReader : IDocumentReader
{
    private readonly int _maxCharacters;

    /// <summary>Creates the reader.</summary>
    /// <param name="extensions">The extensions that signal the format of a document.</param>
    /// <param name="maxCharacters">The maximum number of characters in the text of the document.</param>
    public TextAttachmentReader(ImmutableArray<string> extensions, int maxCharacters)
    {
        ThrowIf.Argument.IsStructNotInitialized(!extensions.IsDefault);

        Extensions = extensions;
        _maxCharacters = maxCharacters;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Extensions { get; }

    public async Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(content);

        using (MemoryStream buffer = new MemoryStream())
        {
            // The whole stream is buffered since decoding may need a second pass over the same
            // bytes; the size isn't limited here, only the text afterwards.
            await content.CopyToAsync(buffer, cancellationToken).ConfigureAwait(false);

            TextLimit text = new TextLimit(_maxCharacters);

            // Truncation happens after decoding, so a cut never splits a multi-byte sequence.
            text.Append(TextDecoder.Decode(buffer.ToArray()));

            return new DocumentContent(text.Text, text.OmittedLength, ImmutableArray<DocumentImage>.Empty);
        }
    }
}
