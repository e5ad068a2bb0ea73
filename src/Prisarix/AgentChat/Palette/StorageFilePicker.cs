using System.Collections.Immutable;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// The operating system's own picker, asked through the owning window's storage provider. The
/// owner is resolved lazily, each time a pick is asked for.
/// </summary>
internal sealed class StorageFilePicker : IFilePicker
{
    private readonly Func<TopLevel?> _owner;

    public StorageFilePicker(Func<TopLevel?> owner)
    {
        Guard.ThrowIf.Argument.IsNull(owner);

        _owner = owner;
    }

    public async Task<ImmutableArray<string>> PickFilesAsync(ImmutableArray<string> extensions)
    {
        var owner = _owner();
        // With no window to own the dialog, no picker is shown and the pick comes back empty.
        if (owner is null)
        {
            return ImmutableArray<string>.Empty;
        }

        var picked = await owner.StorageProvider
            .OpenFilePickerAsync(new FilePickerOpenOptions
            {
                Title = Strings.AttachDialogTitle,
                AllowMultiple = true,
                FileTypeFilter =
                [
                    new FilePickerFileType(Strings.AttachFilter)
                    {
                        // Each extension is taken to include its dot: ".txt" becomes "*.txt".
                        Patterns = [.. extensions.Select(static extension => "*" + extension)],
                    },
                ],
            })
            .ConfigureAwait(true);

        try
        {
            // Files with no local path, such as ones from a virtual provider, are dropped rather
            // than failing the pick.
            return picked.Select(static file => file.TryGetLocalPath()).OfType<string>().ToImmutableArray();
        }
        finally
        {
            // Disposing does not touch the file; it only releases the handle the provider opened.
            foreach (var file in picked)
            {
                file.Dispose();
            }
        }
    }
}
