/*
 * Keeps the list of items in the attachment pane. Files come from the file picker, a paste or
 * Restore, and clipboard images come from a paste. A new file item shows as reading at once, and
 * ReadAsync then either completes it through ChatAttachments or discards it and sets Problem; a
 * pasted image goes through AddImageAsync the same way. Removal, Take and disposal go through
 * Discard or DisposeItems, which dispose the items. Each list change made by the commands, Take
 * and Restore is followed by OnItemsChanged, so HasItems, HasImages and IsReading are raised
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Attachments;

/// <summary>
/// Observable collection of files and clipboard pasted images
/// </summary>
internal sealed class AttachmentsViewModel : ViewModel
{
    private readonly ChatAttachments _attachments;
    private readonly ChatConfiguration _configuration;
    private readonly IFilePicker _filePicker;
    private readonly IClipboardReader _clipboard;
    private readonly IChatLog _log;
    private readonly ObservableCollection<AttachmentViewModel> _items = [];
    private readonly AsyncCommand<ImmutableArray<byte>> _addImageCommand;
    /// <summary>
    /// Canceled on disposal. ReadAsync links it with each item's token and AddImageAsync passes it
    /// to PrepareImageAsync, so pending reads stop when the pane is freed.
    /// </summary>
    private readonly CancellationTokenSource _shutdown = new();
    private string? _problem;
    /// <summary>
    /// Numbers pasted images for their names. It is raised before use, so the first paste is 1, and
    /// Take sets it back to 0.
    /// </summary>
    private int _screenshotNumber;

    internal AttachmentsViewModel(ChatAttachments attachments,
        ChatConfiguration configuration,
        IFilePicker filePicker,
        IClipboardReader clipboard,
        IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(attachments);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(filePicker);
        Guard.ThrowIf.Argument.IsNull(clipboard);
        Guard.ThrowIf.Argument.IsNull(log);
        _attachments = attachments;
        _configuration = configuration;
        _filePicker = filePicker;
        _clipboard = clipboard;
        _log = log;
        Items = new(_items);
        PickCommand = new AsyncCommand(PickAsync, () => true, OnCommandFailed);
        AddCommand = new AsyncCommand<ImmutableArray<string>>(AddAsync, OnCommandFailed);
        // Enabled only when the clipboard holds no text and holds files or an image. A clipboard
        // with both text and an image leaves the command disabled.
        PasteCommand = new RelayCommand(Paste,
            () => !_clipboard.ContainsText() && (_clipboard.HasFiles || _clipboard.HasImage),
            OnCommandFailed);
        _addImageCommand = new AsyncCommand<ImmutableArray<byte>>(AddImageAsync, OnCommandFailed);
    }

    public ReadOnlyObservableCollection<AttachmentViewModel> Items { get; }

    public bool HasItems => _items.Count > 0;

    /// <summary>
    /// Counts only completed items, because an item that is still reading has a null Attachment.
    /// </summary>
    public bool HasImages => _items.Any(item => item.Attachment is { Images.IsEmpty: false });

    public bool IsReading => _items.Any(item => item.IsReading);

    public string? Problem
    {
        get => _problem;
        private set => SetProperty(ref _problem, value);
    }

    public AsyncCommand PickCommand { get; }

    public AsyncCommand<ImmutableArray<string>> AddCommand { get; }

    public RelayCommand PasteCommand { get; }

    /// <summary>
    /// Takes all the ready attachments and empties the pane.
    /// </summary>
    internal ImmutableArray<Conversations.Attachment> Take()
    {
        // Items that are still reading have a null Attachment, so OfType drops them and they are
        // disposed with the rest.
        ImmutableArray<Conversations.Attachment> result = _items
            .Select(item => item.Attachment)
            .OfType<Conversations.Attachment>()
            .ToImmutableArray();
        DisposeItems();
        _screenshotNumber = 0;
        Problem = null;
        OnItemsChanged();
        return result;
    }

    /// <summary>
    /// Puts attachments back into the pane, for example those of an aborted turn
    /// </summary>
    internal void Restore(ImmutableArray<Conversations.Attachment> attachments)
    {
        // Restored items get a null Path, so their hint falls back to Name and the duplicate check
        // in AddAsync does not match them.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault);
        foreach (Conversations.Attachment attachment in attachments)
        {
            AttachmentViewModel item = new(attachment.Name, null, Remove, OnCommandFailed);
            item.Complete(attachment);
            _items.Add(item);
        }
        OnItemsChanged();
    }

    protected override void FreeManagedResources()
    {
        // Cancels before disposing, because a disposed token source can no longer be canceled, and
        // the linked reads must see the cancellation.
        _shutdown.Cancel();
        DisposeItems();
        _shutdown.Dispose();
    }

    private async Task PickAsync()
    {
        // When the dialog is canceled, the empty array still runs AddAsync, which only clears
        // Problem and adds nothing.
        ImmutableArray<string> paths = await _filePicker.PickFilesAsync(_attachments.Extensions).ConfigureAwait(true);
        AddCommand.Execute(paths);
    }

    /// <summary>
    /// Adds the files that are not in the pane yet and starts a read for each one.
    /// </summary>
    private async Task AddAsync(ImmutableArray<string> paths)
    {
        Problem = null;
        List<Task> reads = [];
        // Where is evaluated lazily, so each path is checked after the earlier ones were added.
        // For example, "C:\a.txt" followed by "c:\A.TXT" yields one item, even within one batch.
        foreach (string path in paths.Where(path => !_items.Any(item =>
            string.Equals(item.Path, path, StringComparison.OrdinalIgnoreCase))))
        {
            AttachmentViewModel item = new(Path.GetFileName(path), path, Remove, OnCommandFailed);
            _items.Add(item);
            // The reads run at the same time. Raising the properties before awaiting them shows
            // the reading items right away.
            reads.Add(ReadAsync(item, path));
        }
        OnItemsChanged();
        await Task.WhenAll(reads).ConfigureAwait(true);
    }

    /// <summary>
    /// The contents of the clipboard is added to attachments.
    /// </summary>
    private void Paste()
    {
        // Read before the try, so the catch can choose the message by source even when reading the
        // clipboard fails.
        bool files = _clipboard.HasFiles;
        try
        {
            if (files)
            {
                AddCommand.Execute(_clipboard.ReadFiles());
            }
            else
            {
                _addImageCommand.Execute(_clipboard.ReadImage(_configuration.Current.Attachments.MaxClipboardImageBytes));
            }
        }
        catch (ClipboardImageTooLargeException)
        {
            Problem = string.Format(Strings.ScreenshotTooLarge, _configuration.Current.Attachments.ImageMaxMegapixels);
        }
        catch (Exception exception)
        {
            _log.Write($"The clipboard was not read: {exception}");
            Problem = files ? Strings.UnexpectedError : Strings.ClipboardImageFailed;
        }
    }

    private async Task AddImageAsync(ImmutableArray<byte> source)
    {
        Problem = null;
        // Checked before an item is created, so a refused paste adds no item and uses up no
        // screenshot number.
        string? model = ModelWithoutImages();
        if (model is not null)
        {
            Problem = string.Format(Strings.ScreenshotNeedsImageModel, model);
            return;
        }
        // With _screenshotNumber at 0, ++ makes this paste number 1.
        AttachmentViewModel item = new(string.Format(Strings.ScreenshotName, ++_screenshotNumber),
            null, Remove, OnCommandFailed);
        _items.Add(item);
        OnItemsChanged();
        try
        {
            Conversations.Attachment attachment = await _attachments.PrepareImageAsync(item.Name, source, _shutdown.Token);
            item.Complete(attachment);
        }
        catch (AttachmentException exception)
        {
            // Discard returns false when the item was already removed or taken. Then no Problem is
            // shown for it.
            if (Discard(item))
            {
                Problem = exception.Problem == AttachmentProblem.ImageTooLarge
                    ? string.Format(Strings.ScreenshotTooLarge, _configuration.Current.Attachments.ImageMaxMegapixels)
                    : Strings.ClipboardImageFailed;
            }
        }
        OnItemsChanged();
    }

    private async Task ReadAsync(AttachmentViewModel item, string path)
    {
        // Kept apart from the linked token so that the catch filter can tell removal of this item
        // from shutdown. Cancellation caused by _shutdown alone is not caught here and leaves
        // ReadAsync.
        CancellationToken itemReading = item.Reading;
        using CancellationTokenSource reading = CancellationTokenSource.CreateLinkedTokenSource(_shutdown.Token, itemReading);
        try
        {
            Conversations.Attachment attachment = await _attachments.ReadAsync(path, reading.Token);
            string? model;
            // Only a file that yields images is refused when the selected model takes no images.
            // The model lookup runs only in that case.
            if (!attachment.Images.IsEmpty && (model = ModelWithoutImages()) is not null)
            {
                if (Discard(item))
                {
                    Problem = string.Format(Strings.AttachmentNeedsImageModel, item.Name, model);
                }
            }
            else
            {
                item.Complete(attachment);
            }
        }
        catch (AttachmentException exception)
        {
            if (Discard(item))
            {
                Problem = Describe(exception);
            }
        }
        catch (OperationCanceledException) when (itemReading.IsCancellationRequested)
        {
            // The attachment was removed, there is nothing left to do
        }
        // Also runs after a removal or a refusal, so IsReading and HasItems reflect the final
        // list.
        OnItemsChanged();
    }

    /// <summary>
    /// The message that the pane shows against an attachment that was not read
    /// </summary>
    private string Describe(AttachmentException exception)
    {
        string name = exception.FileName;
        // A Problem value that is not listed throws InvalidEnumArgumentException from inside the
        // catch of ReadAsync, so it leaves ReadAsync.
        return exception.Problem switch
        {
            AttachmentProblem.Unsupported => string.Format(Strings.AttachmentUnsupported, name),
            AttachmentProblem.TooLarge => string.Format(Strings.AttachmentTooLarge, name,
                _configuration.Current.Attachments.MaxFileMegabytes),
            AttachmentProblem.NoText => string.Format(Strings.AttachmentNoText, name),
            AttachmentProblem.Busy => string.Format(Strings.AttachmentBusy, name),
            AttachmentProblem.Protected => string.Format(Strings.AttachmentProtected, name),
            AttachmentProblem.Unreadable => string.Format(Strings.AttachmentUnreadable, name),
            AttachmentProblem.ImageTooLarge => string.Format(Strings.AttachmentImageTooLarge, name,
                _configuration.Current.Attachments.ImageMaxMegapixels),
            AttachmentProblem.TooLargeUnpacked => string.Format(Strings.AttachmentTooLargeUnpacked, name,
                _configuration.Current.Attachments.MaxUnpackedMegabytes),
            _ => throw new InvalidEnumArgumentException(nameof(exception), (int)exception.Problem, typeof(AttachmentProblem)),
        };
    }

    /// <summary>
    /// The selected model when it does not receive images, otherwise <see langword="null"/>.
    /// </summary>
    private string? ModelWithoutImages()
    {
        ChatSettings current = _configuration.Current;
        ModelSettings? selected = current.FindModel(current.SelectedModel);
        // Returns the selected model's name both when the model is not found and when its Images
        // is false.
        return selected is not { Images: true } ? current.SelectedModel.Model : null;
    }

    private void Remove(AttachmentViewModel item)
    {
        // Cancels first, because Discard disposes the item together with its token source.
        item.CancelReading();
        Discard(item);
        OnItemsChanged();
    }

    private bool Discard(AttachmentViewModel item)
    {
        // False when the item is already gone. Callers use this to skip their message, and the
        // item is not disposed twice.
        if (!_items.Remove(item))
        {
            return false;
        }
        item.Dispose();
        return true;
    }

    private void DisposeItems()
    {
        foreach (AttachmentViewModel item in _items)
        {
            item.Dispose();
        }
        // Cleared after the loop, since the collection cannot change while foreach walks it.
        _items.Clear();
    }

    private void OnItemsChanged()
    {
        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(HasImages));
        OnPropertyChanged(nameof(IsReading));
    }

    private void OnCommandFailed(Exception exception)
    {
        _log.Write($"The attachment command failed: {exception}");
        // The details go only to the log, and the pane shows a generic message.
        Problem = Strings.UnexpectedError;
    }
}
