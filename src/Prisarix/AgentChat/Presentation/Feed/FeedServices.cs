/*
 * Bundles what the feed relies on (a browser, a file viewer, an image folder path, a log and two
 * callbacks) into one record with get-only properties, so the feed view model receives them as a
 * single constructor argument and reaches each one through it.
 */
using System;
using Prisarix.AgentChat.Hosting;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Системы, на которые опирается лента: браузер, открыватель изображений,
/// папка их временного размещения, журнал и индикация неудачных команд.
/// </summary>
internal sealed record FeedServices {
    public FeedServices(IWebBrowser browser, IFileViewer fileViewer, string imageFolder, IChatLog log,
        Action<Exception> onCommandFailed, Action<string> showStatus) {
        // Every argument passes the null guard before any property is assigned.
        Guard.ThrowIf.Argument.IsNull(browser);
        Guard.ThrowIf.Argument.IsNull(fileViewer);
        Guard.ThrowIf.Argument.IsNull(imageFolder);
        Guard.ThrowIf.Argument.IsNull(log);
        Guard.ThrowIf.Argument.IsNull(onCommandFailed);
        Guard.ThrowIf.Argument.IsNull(showStatus);

        Browser = browser;
        FileViewer = fileViewer;
        ImageFolder = imageFolder;
        Log = log;
        OnCommandFailed = onCommandFailed;
        ShowStatus = showStatus;
    }

    public IWebBrowser Browser { get; }

    public IFileViewer FileViewer { get; }

    /// <summary>
    /// Folder that the feed writes an image file into before opening it, creating the folder first
    /// if the file is not there yet.
    /// </summary>
    public string ImageFolder { get; }

    public IChatLog Log { get; }

    /// <summary>
    /// Given to every feed command and to confirmation and call-limit rows as their failure
    /// handler.
    /// </summary>
    public Action<Exception> OnCommandFailed { get; }

    /// <summary>
    /// Used to show the image-open failure status after the error has been logged.
    /// </summary>
    public Action<string> ShowStatus { get; }
}
