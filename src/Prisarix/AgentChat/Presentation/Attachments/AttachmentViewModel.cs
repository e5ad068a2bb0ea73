using System;
using System.Collections.Immutable;
using System.Threading;
using System.Windows.Input;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Attachments;

/// <summary>
/// One attachment in the pane. It is <see cref="IsReading"/> until <see cref="Complete"/> delivers the attachment.
/// </summary>
internal sealed class AttachmentViewModel : ViewModel
{
    /// <summary>
    /// Stays uncanceled unless the user removes the item; the pane passes it into the file read.
    /// </summary>
    private readonly CancellationTokenSource _reading = new();
    private Conversations.Attachment? _attachment;

    internal AttachmentViewModel(string name, string? path, Action<AttachmentViewModel> remove, Action<Exception> onCommandFailed)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(remove);
        Guard.ThrowIf.Argument.IsNull(onCommandFailed);
        Name = name;
        Path = path;
        RemoveCommand = new RelayCommand(() => remove(this), () => true, onCommandFailed);
    }

    public string Name { get; }

    public string? Path { get; }

    /// <summary>
    /// Preview of the first image, empty while the attachment is read and when it has no images
    /// </summary>
    public ImmutableArray<byte> Thumbnail =>
        _attachment is { Images.IsEmpty: false } ? _attachment.Images[0].Thumbnail : ImmutableArray<byte>.Empty;

    public bool HasThumbnail => !Thumbnail.IsEmpty;

    /// <summary>
    /// An attachment never goes back to reading once Complete has run, because nothing resets it to
    /// null.
    /// </summary>
    public bool IsReading => _attachment is null;

    /// <summary>
    /// OmittedLength is the part of the text left out, so a value above 0 means Text holds only the
    /// start.
    /// </summary>
    public bool IsTruncated => _attachment is { OmittedLength: > 0 };

    public string Hint =>
        _attachment is null ? Strings.AttachmentReading :
        _attachment.OmittedLength > 0 ? string.Format(Strings.AttachmentTruncated, _attachment.Text.Length,
            _attachment.Text.Length + _attachment.OmittedLength) :
        Path ?? Name;

    public ICommand RemoveCommand { get; }

    /// <summary>
    /// The attachment that was read, <see langword="null"/> while it is read
    /// </summary>
    internal Conversations.Attachment? Attachment => _attachment;

    /// <summary>
    /// Comes canceled when the attachment is removed
    /// </summary>
    internal CancellationToken Reading => _reading.Token;

    internal void CancelReading() => _reading.Cancel();

    internal void Complete(Conversations.Attachment attachment)
    {
        Guard.ThrowIf.Argument.IsNull(attachment);
        _attachment = attachment;
        // Every property derived from the attachment is raised, or the row would keep its reading
        // state.
        OnPropertyChanged(nameof(IsReading));
        OnPropertyChanged(nameof(IsTruncated));
        OnPropertyChanged(nameof(Hint));
        OnPropertyChanged(nameof(Thumbnail));
        OnPropertyChanged(nameof(HasThumbnail));
    }

    /// <summary>
    /// Only the token source is released; the attachment belongs to whoever called Take.
    /// </summary>
    protected override void FreeManagedResources() => _reading.Dispose();
}
