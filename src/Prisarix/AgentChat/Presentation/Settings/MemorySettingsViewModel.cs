/*
 * Shows a product's memory text, the memory of the current project if there is one, and a summary
 * of the product's conversation archive, and lets the user edit and save the texts or delete the
 * archive. The constructor builds only the product text and the commands. Reload must run before
 * the page shows file contents, since it reads both texts, creates the project text and fills in
 * the archive summary. Deleting the archive takes two steps through IsDeletePending: one command
 * arms it, then confirm or cancel ends it. Save closes the page only when every text saved.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Input;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// Displays the product's memory files among the settings.
/// </summary>
internal sealed class MemorySettingsViewModel : SettingsPageViewModel
{
    /// <summary>
    /// Divides a byte count into megabytes for the archive summary.
    /// </summary>
    const double BytesPerMegabyte = 1024.0 * 1024.0;
    /// <summary>
    /// The lowest size shown, so a non-empty archive of a few kilobytes shows as 0.1 rather than 0.
    /// </summary>
    const double SmallestMegabytes = 0.1;
    readonly IChatProduct _product;
    readonly ProjectConversation _project;
    readonly ChatConfiguration _configuration;
    readonly ChatHost _host;
    readonly ProductFolder _folder;
    readonly RelayCommand _deleteArchiveCommand;
    readonly RelayCommand _confirmDeleteArchiveCommand;
    readonly RelayCommand _cancelDeleteArchiveCommand;
    MemoryTextViewModel _productText;
    /// <summary>
    /// Reload replaces both texts as a whole. The project text stays null until Reload runs, and
    /// whenever there is no project conversation.
    /// </summary>
    MemoryTextViewModel _projectText;
    string _archive = "";
    bool _hasArchive;
    bool _isDeletePending;
    string _archiveError;
    string _error;

    /// <summary>
    /// Displays the product's memory files among the settings.
    /// </summary>
    public MemorySettingsViewModel(IChatProduct product, ProjectConversation project,
                                    ChatConfiguration configuration, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
        Guard.ThrowIf.Argument.IsNull(host, nameof(host));

        _product = product;
        _project = project;
        _configuration = configuration;
        _host = host;
        // This folder holds both the product's instructions file and its conversation archive.
        _folder = new ProductFolder(host.DataFolder, product.Id);
        _productText = CreateProductText();
        // Arms the confirmation step. It is enabled only while there is an archive and no
        // confirmation is already pending.
        _deleteArchiveCommand = new RelayCommand(
            () => IsDeletePending = true,
            () => HasArchive && !IsDeletePending, OnCommandFailed);
        _confirmDeleteArchiveCommand = new RelayCommand(
            DeleteArchive, () => IsDeletePending, OnCommandFailed);
        _cancelDeleteArchiveCommand = new RelayCommand(
            () => IsDeletePending = false, () => IsDeletePending, OnCommandFailed);
        // Every command is handed OnCommandFailed as its failure handler.
        SaveCommand = new RelayCommand(Save, static () => true, OnCommandFailed);
        CancelCommand = new RelayCommand(
            () => Closed?.Invoke(this, EventArgs.Empty), static () => true, OnCommandFailed);
    }

    /// <summary>
    /// Raised when the page is done, after saving or cancelling.
    /// </summary>
    public event EventHandler Closed;

    /// <summary>
    /// The page title.
    /// </summary>
    public override string Title
    {
        get { return Strings.MemoryPage; }
    }

    /// <summary>
    /// The memory of this product for conversations in general.
    /// </summary>
    public MemoryTextViewModel ProductText
    {
        get { return _productText; }
        private set { SetProperty(ref _productText, value); }
    }

    /// <summary>
    /// The memory of the parent project, or <see langword="null"/> in a
    /// temporary conversation, which has no project.
    /// </summary>
    public MemoryTextViewModel ProjectText
    {
        get { return _projectText; }
        private set { SetProperty(ref _projectText, value); }
    }

    /// <summary>
    /// The archive of the product's conversations.
    /// </summary>
    public string Archive
    {
        get { return _archive; }
        private set { SetProperty(ref _archive, value); }
    }

    /// <summary>
    /// Whether the product has conversations to delete.
    /// </summary>
    public bool HasArchive
    {
        get { return _hasArchive; }
        private set
        {
            // Only the delete command depends on HasArchive, so only that command is told to check
            // again.
            if (SetProperty(ref _hasArchive, value))
                _deleteArchiveCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Whether deleting the archive awaits confirmation.
    /// </summary>
    public bool IsDeletePending
    {
        get { return _isDeletePending; }
        private set
        {
            // All three archive commands test IsDeletePending, so each must check again when it
            // flips.
            if (SetProperty(ref _isDeletePending, value))
            {
                _deleteArchiveCommand.RaiseCanExecuteChanged();
                _confirmDeleteArchiveCommand.RaiseCanExecuteChanged();
                _cancelDeleteArchiveCommand.RaiseCanExecuteChanged();
            }
        }
    }

    /// <summary>
    /// A problem reading or deleting the archive, or <see langword="null"/>.
    /// </summary>
    public string ArchiveError
    {
        get { return _archiveError; }
        private set { SetProperty(ref _archiveError, value); }
    }

    /// <summary>
    /// A problem that kept the memory from being saved, or <see langword="null"/>.
    /// </summary>
    public string Error
    {
        get { return _error; }
        private set { SetProperty(ref _error, value); }
    }

    /// <summary>
    /// Starts deleting the archive after confirmation.
    /// </summary>
    public ICommand DeleteArchiveCommand
    {
        get { return _deleteArchiveCommand; }
    }

    /// <summary>
    /// Deletes the archive.
    /// </summary>
    public ICommand ConfirmDeleteArchiveCommand
    {
        get { return _confirmDeleteArchiveCommand; }
    }

    /// <summary>
    /// Keeps the archive.
    /// </summary>
    public ICommand CancelDeleteArchiveCommand
    {
        get { return _cancelDeleteArchiveCommand; }
    }

    /// <summary>
    /// Applies the memory.
    /// </summary>
    public ICommand SaveCommand { get; }

    /// <summary>
    /// Discards the memory.
    /// </summary>
    public ICommand CancelCommand { get; }

    /// <summary>
    /// Reads the memory again, discarding what the user edited.
    /// </summary>
    public void Reload()
    {
        var productText = CreateProductText();
        // Only a conversation that belongs to a project gets a project text; otherwise the
        // property becomes null.
        var projectText = _project.Conversation is { } conversation ? CreateText(
            Strings.MemoryProjectText, conversation.Project.Title, conversation.Folder.InstructionsFile) : null;
        // The new texts are read before the swap, so the properties switch straight to filled-in
        // texts.
        productText.Reload();
        projectText?.Reload();
        var (previousProductText, previousProjectText) = (ProductText, ProjectText);
        (ProductText, ProjectText) = (productText, projectText);
        // The old texts are disposed only after the properties point at the new ones, so nothing
        // bound to the properties sees a disposed instance.
        previousProductText.Dispose();
        previousProjectText?.Dispose();
        // Reloading also drops a pending delete confirmation and any earlier messages.
        IsDeletePending = false;
        ArchiveError = null;
        Error = null;
        ShowArchive();
    }

    protected override void FreeManagedResources()
    {
        // ProjectText is null when there is no project conversation.
        ProductText.Dispose();
        ProjectText?.Dispose();
    }

    MemoryTextViewModel CreateProductText()
    {
        return CreateText(Strings.MemoryProductText, _product.Title, _folder.InstructionsFile);
    }

    MemoryTextViewModel CreateText(string heading, string title, string file)
    {
        // The heading resource is a format that takes the title as its argument. The character
        // limit is read from the current configuration each time a text is created, so Reload
        // picks up a changed limit.
        return new MemoryTextViewModel(string.Format(CultureInfo.CurrentCulture, heading, title),
                new MemoryFile(file), _configuration.Current.Memory.MaxCharacters, _host.Log);
    }

    void ShowArchive()
    {
        try
        {
            var contents = _folder.FindArchive();
            // Example: 3 conversations taking 52,428 bytes give about 0.05 MB, which is raised to
            // 0.1; 3,145,728 bytes give 3.0.
            Archive = contents.Count == 0 ? Strings.ArchiveEmpty : string.Format(CultureInfo.CurrentCulture,
                        Strings.ArchiveSummary, contents.Count, Math.Max(contents.Bytes / BytesPerMegabyte, SmallestMegabytes));
            HasArchive = contents.Count > 0;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Only I/O and access failures are caught here. The archive then counts as absent, so
            // it cannot be deleted, and the reason goes to ArchiveError.
            _host.Log.Write($"The archive of product '{_product.Id}' cannot be read: {exception}");
            Archive = "";
            HasArchive = false;
            ArchiveError = string.Format(CultureInfo.CurrentCulture,
                                            Strings.ArchiveReadFailed, exception.Message);
        }
    }

    void DeleteArchive()
    {
        // The confirmation is dropped before deleting, so confirm and cancel are disabled even if
        // deletion throws.
        IsDeletePending = false;

        try
        {
            _folder.DeleteArchive();
            // A success clears any earlier archive message, because ShowArchive below does not
            // clear it on success.
            ArchiveError = null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _host.Log.Write($"The archive of product '{_product.Id}' was not deleted: {exception}");
            ArchiveError = string.Format(CultureInfo.CurrentCulture,
                                            Strings.ArchiveDeleteFailed, exception.Message);
        }

        // The summary is read again whether or not deletion succeeded, so it shows what is
        // actually left.
        ShowArchive();
    }

    void Save()
    {
        // Both texts are saved before the results are checked, so each shows its own error. A
        // missing project text counts as saved.
        var savedProduct = ProductText.Save();
        var savedProject = ProjectText?.Save() ?? true;

        // The page closes only when both saves succeeded; otherwise it stays open with the errors
        // shown.
        if (savedProduct && savedProject)
            Closed?.Invoke(this, EventArgs.Empty);
    }

    void OnCommandFailed(Exception exception)
    {
        // The full exception goes to the log, while the user sees only a generic message.
        _host.Log.Write($"The memory settings command failed: {exception}");
        Error = Strings.UnexpectedError;
    }
}
