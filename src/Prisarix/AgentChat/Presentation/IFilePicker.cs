using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// Lets the user choose files from the disk
/// </summary>
internal interface IFilePicker
{
    /// <summary>
    /// The paths that the user chose. Empty when the user canceled the dialog.
    /// </summary>
    /// <param name="extensions">
    /// The file extensions that the dialog offers.
    /// </param>
    Task<ImmutableArray<string>> PickFilesAsync(ImmutableArray<string> extensions);
}
