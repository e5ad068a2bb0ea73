namespace Prisarix.AgentChat.Products;

using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Reads the text attachments handed to the chat of the provider.
/// </summary>
public interface IAttachmentReader
{
    /// <summary>
    /// The lower-case extensions of the file name accepted by the reader.
    /// </summary>
    ImmutableArray<string> Extensions { get; }

    /// <summary>
    /// Reads the readable content of a file.
    /// </summary>
    /// <param name="content">The content of the file.</param>
    /// <param name="cancellationToken">The signal that stops the reading.</param>
    /// <returns>The readable content of the file.</returns>
    Task<string> ReadAsync(Stream content, CancellationToken cancellationToken);
}
