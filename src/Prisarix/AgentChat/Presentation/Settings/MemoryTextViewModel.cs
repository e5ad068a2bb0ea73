/*
 * Holds the editable text of one memory file together with the text last read from or written to
 * disk, which Save uses as its baseline. Reload reads the file and resets the text to it. Save
 * writes only when the text changed, fits the character limit and the file still matches the
 * baseline; otherwise it returns false with a message in Error. A file that cannot be read makes
 * the editor read-only, and Save then skips writing.
 */
using System;
using System.Globalization;
using System.IO;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Memory;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Edits the text of one memory file.
/// </summary>
internal sealed class MemoryTextViewModel : ViewModel
{
    readonly MemoryFile _file;
    readonly int _maxCharacters;
    readonly IChatLog _log;
    /// <summary>
    /// The baseline is the file's text as last read or written. Save compares against it to spot
    /// unchanged text and changes made on disk in the meantime.
    /// </summary>
    MemoryText _loaded = MemoryText.Empty;
    string _text = "";
    bool _isReadOnly;
    string _error;

    /// <summary>
    /// Edits the text of one memory file.
    /// </summary>
    public MemoryTextViewModel(string heading, MemoryFile file, int maxCharacters, IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(heading, nameof(heading));
        Guard.ThrowIf.Argument.IsNull(file, nameof(file));
        // The limit must be positive.
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters, nameof(maxCharacters));
        Guard.ThrowIf.Argument.IsNull(log, nameof(log));

        Heading = heading;
        _file = file;
        _maxCharacters = maxCharacters;
        _log = log;
    }

    /// <summary>
    /// What the text is about.
    /// </summary>
    public string Heading { get; }

    /// <summary>
    /// The text of the memory.
    /// </summary>
    public string Text
    {
        get { return _text; }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // Counter depends on Text, so a change to the text also announces a new counter.
            if (SetProperty(ref _text, value))
                OnPropertyChanged(nameof(Counter));
        }
    }

    /// <summary>
    /// The number of characters out of the maximum allowed.
    /// </summary>
    public string Counter
    {
        get
        {
            // Length is measured through MemoryText, the same measure Save checks against the
            // limit.
            return string.Format(CultureInfo.CurrentCulture,
                                    Strings.MemoryCounter, new MemoryText(Text).Length, _maxCharacters);
        }
    }

    /// <summary>
    /// Whether the file could not be read, so the text is kept for reference.
    /// </summary>
    public bool IsReadOnly
    {
        get { return _isReadOnly; }
        private set { SetProperty(ref _isReadOnly, value); }
    }

    /// <summary>
    /// A problem reading or saving the text, or <see langword="null"/>.
    /// </summary>
    public string Error
    {
        get { return _error; }
        private set { SetProperty(ref _error, value); }
    }

    internal void Reload()
    {
        try
        {
            _loaded = _file.Read();
            IsReadOnly = false;
            Error = null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _log.Write($"The memory file '{_file.Path}' cannot be read: {exception}");
            // After a failed read the baseline falls back to empty, and read-only mode keeps Save
            // from writing over a file that was never read.
            _loaded = MemoryText.Empty;
            IsReadOnly = true;
            Error = string.Format(CultureInfo.CurrentCulture,
                                    Strings.MemoryReadFailed, exception.Message);
        }

        // This runs on both paths, so the user's edits are replaced by the baseline's text either
        // way.
        Text = _loaded.Text;
    }

    internal bool Save()
    {
        var current = new MemoryText(Text);

        // Having nothing to write counts as success, so the page can still close.
        if (IsReadOnly || current.Equals(_loaded))
            return true;

        // The limit is checked before the disk is touched.
        if (current.Length > _maxCharacters)
        {
            Error = string.Format(CultureInfo.CurrentCulture,
                                    Strings.MemoryTooLong, _maxCharacters);
            return false;
        }

        try
        {
            var onDisk = _file.Read();

            // The file changed since it was read. The user's edits are rebased onto the disk
            // version, which becomes the new baseline, and returning false makes the user review
            // the result. A second Save then writes if the file has not changed again.
            if (!onDisk.Equals(_loaded))
            {
                Text = current.Rebase(_loaded, onDisk).Text;
                _loaded = onDisk;
                Error = Strings.MemoryChangedMeanwhile;
                return false;
            }

            _file.Write(current);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _log.Write($"The memory file '{_file.Path}' cannot be written: {exception}");
            Error = string.Format(CultureInfo.CurrentCulture,
                                    Strings.MemorySaveFailed, exception.Message);
            return false;
        }

        // The written text becomes the baseline for the next Save.
        _loaded = current;
        Error = null;
        return true;
    }
}
