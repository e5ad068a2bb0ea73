/*
 * Holds the product's chat palette and creates it lazily: Start builds it once from the product
 * and the local user settings directory. Show and ShowSettings call Start first, so they work
 * before any explicit start.
 */
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Palette;
using Prisarix.Scaffolding;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ASU.AiChat;

[Component]
public sealed class AsuChat
    : Disposable, IAsuChat
{
    private readonly IChatProduct _product;
    private readonly IDirectories _directories;
    private readonly Acad.IAcadAppEventService _appEvents;

    /// <summary>
    /// Null until the first Start, then reused by every later call.
    /// </summary>
    private Disposable _palette;

    /// <summary>
    /// The chat of the ASU product; the palette is created on the first Start.
    /// </summary>
    public AsuChat(IChatProduct product, IDirectories directories, Acad.IAcadAppEventService appEvents)
    {
        _product = product;
        _directories = directories;
        _appEvents = appEvents;
    }

    public void Start()
    {
        this.ThrowIfDisposed();
        _palette ??= new Prisarix.AgentChat.Palette.ChatPalette(_product, _directories.LocalUserSettings);
    }

    public void Show()
    {
        Start();
        (_palette as Prisarix.AgentChat.Palette.ChatPalette)?.Show();
    }

    public void ShowSettings()
    {
        Start();
        (_palette as Prisarix.AgentChat.Palette.ChatPalette)?.ShowSettings();
    }
}
