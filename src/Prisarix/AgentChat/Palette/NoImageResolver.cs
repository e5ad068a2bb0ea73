namespace Prisarix.AgentChat.Palette;

using Markdown.Avalonia.Utils;

/// <summary>
/// Dummy image resolver that never provides an image
/// </summary>
internal sealed class NoImageResolver
    : IPathResolver
{
    /// <inheritdoc/>
    public string AssetPathRoot {set {}}

    /// <inheritdoc/>
    public IEnumerable<string>? CallerAssemblyNames {set {}}

    /// <inheritdoc/>
    public Task<Stream?> ResolveImageResource(string? e)
        => Task.FromResult<Stream?>(null);
}
