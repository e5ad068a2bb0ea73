namespace Prisarix.AgentChat.Products;

using System.Collections.Immutable;

/// <summary>
/// Implemented by a product that reads attachments of its own kinds of files (its documents), besides the
/// files the chat reads itself.
/// </summary>
public interface IProductAttachmentReaders
{
    /// <summary>
    /// Gets the product's readers of attachments.
    /// </summary>
    ImmutableArray<IAttachmentReader> AttachmentReaders { get; }
}
