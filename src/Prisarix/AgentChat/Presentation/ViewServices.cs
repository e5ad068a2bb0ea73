namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// Groups the platform services a view needs, so it does not receive one
/// parameter for each.
/// </summary>
internal sealed record ViewServices
{
    private readonly IFilePicker _filePicker;
    private readonly IWebBrowser _browser;
    private readonly IFileViewer _fileViewer;
    private readonly IClipboardReader _clipboard;
    private readonly IClipboardWriter _clipboardWriter;

    /// <summary>
    /// Groups the platform services a view needs.
    /// </summary>
    public ViewServices(
            IFilePicker filePicker, IWebBrowser browser, IFileViewer fileViewer,
            IClipboardReader clipboard, IClipboardWriter clipboardWriter)
    {
        // Every service is checked here, so each property below never returns null and views can
        // use them without checks.
        Guard.ThrowIf.Argument.IsNull(filePicker, nameof(filePicker));
        Guard.ThrowIf.Argument.IsNull(browser, nameof(browser));
        Guard.ThrowIf.Argument.IsNull(fileViewer, nameof(fileViewer));
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        Guard.ThrowIf.Argument.IsNull(clipboardWriter, nameof(clipboardWriter));

        // The record exposes these only through read-only properties, so a bundle cannot be
        // rewired after it is built.
        _filePicker = filePicker;
        _browser = browser;
        _fileViewer = fileViewer;
        _clipboard = clipboard;
        _clipboardWriter = clipboardWriter;
    }

    /// <summary>
    /// Picks local files.
    /// </summary>
    public IFilePicker FilePicker
    {
        get { return _filePicker; }
    }

    /// <summary>
    /// Opens web links for the user.
    /// </summary>
    public IWebBrowser Browser
    {
        get { return _browser; }
    }

    /// <summary>
    /// Opens local files in their associated applications.
    /// </summary>
    public IFileViewer FileViewer
    {
        get { return _fileViewer; }
    }

    /// <summary>
    /// Reads the clipboard.
    /// </summary>
    public IClipboardReader Clipboard
    {
        get { return _clipboard; }
    }

    /// <summary>
    /// Writes the clipboard.
    /// </summary>
    public IClipboardWriter ClipboardWriter
    {
        get { return _clipboardWriter; }
    }
}
