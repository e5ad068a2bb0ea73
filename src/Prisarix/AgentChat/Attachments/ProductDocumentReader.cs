using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Adapts a document reader of a product to the context reader.</summary>
internal sealed class ProductDocumentReader : IDocumentReader
{
    private readonly IAttachmentReader _reader;
    private readonly int _maxCharacters;

    /// <summary>Creates the reader.</summary>
    /// <param name="reader">The reader of a document added to a product.</param>
    /// <param name="maxCharacters">The maximum number of characters.</param>
    public ProductDocumentReader(IAttachmentReader reader, int maxCharacters)
    {
        ThrowIf.Argument.IsNull(reader);

        _reader = reader;
        _maxCharacters = maxCharacters;
    }

    /// <inheritdoc />
    public ImmutableArray<string> Extensions => _reader.Extensions;

    public async Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(content);

        // Product readers return plain text, which gets the same character limit as the other
        // readers.
        TextLimit text = new TextLimit(_maxCharacters);

        text.Append(await _reader.ReadAsync(content, cancellationToken).ConfigureAwait(false));

        // Product documents never contribute images.
        return new DocumentContent(text.Text, text.OmittedLength, ImmutableArray<DocumentImage>.Empty);
    }
}
