namespace Prisarix.AgentChat.Attachments;

using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Reads the readable content of a document take the kind of file into account and
/// reports the reason when the file cannot be read.
/// </summary>
internal interface IDocumentReader
{
    /// <summary>
    /// The lower-case extensions of the file name accepted by the reader.
    /// </summary>
    ImmutableArray<string> Extensions { get; }

    /// <summary>
    /// Reads the content of the file.
    /// </summary>
    /// <param name="content">The content of the file.</param>
    /// <param name="cancellationToken">The signal that stops the reading.</param>
    /// <returns>The readable text or the reason it cannot be read.</returns>
    Task<DocumentContent> ReadAsync(Stream content, CancellationToken cancellationToken);
}
