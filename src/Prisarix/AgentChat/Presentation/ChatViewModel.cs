using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Presentation.Feed;
using Prisarix.AgentChat.Presentation.Picker;
using Prisarix.AgentChat.Presentation.Settings;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// The chat screen: the conversation feed, the input box, the model picker, a running informative
/// message about a warning, and — while the conversation cannot be opened — the reason instead.
/// <br/>The feed, the waiting messages and the answer itself belong to the current conversation. A
/// clear or a compaction replaces them together, so a question that is still waiting or a summary
/// that is still coming never refers to a conversation that has gone.
/// </summary>
internal sealed class ChatViewModel: ViewModel
{
    private readonly ProjectConversation    _project;
    private readonly AnswerRunner           _answers;
    private readonly ConversationCompaction _compaction;
    private readonly ChatConfiguration      _configuration;
    private readonly FeedServices           _feedServices;
    private readonly IChatLog               _log;
    private readonly RelayCommand           _stopCommand;
    private readonly RelayCommand           _queueCommand;
    private readonly RelayCommand           _recallCommand;
    private readonly RelayCommand           _clearCommand;
    private readonly RelayCommand           _confirmClearCommand;
    private          FeedViewModel?         _feed;
    private          FeedViewModel?         _answerFeed;
    private          string?                _status;
    private          ProviderSetupViewModel? _setup;
    private          string?                 _settingsWarning;
    private          bool                   _isAnswering;
    private          bool                   _isCompacting;
    private          bool                   _isClearPending;
    private          CancellationTokenSource? _stop;

    /// <summary>
    /// Creates the view model from the conversation of the open project and the services it drives.
    /// A project whose conversation cannot be opened still gets the view model — the view then shows
    /// <see cref="NoConversationHint"/> instead of the chat.
    /// </summary>
    /// <param name="project">The project and its conversation service.</param>
    /// <param name="answers">The service that asks the model.</param>
    /// <param name="composer">The input box with its attachments.</param>
    /// <param name="context">The context window indicator.</param>
    /// <param name="compaction">The service that compacts the conversation.</param>
    /// <param name="configuration">The configuration of the application.</param>
    /// <param name="settingsWindow">The settings window with the model list and its settings pages.</param>
    /// <param name="picker">The model picker between the conversation and the window title.</param>
    /// <param name="viewServices">The services that open a link and an attached file in the environment.</param>
    /// <param name="imageFolder">The folder in which the images of the conversation are saved.</param>
    /// <param name="log">The application log.</param>
    internal ChatViewModel(ProjectConversation project, AnswerRunner answers, ComposerViewModel composer,
                           ContextViewModel context, ConversationCompaction compaction,
                           ChatConfiguration configuration, SettingsWindowViewModel settingsWindow,
                           ModelPickerViewModel picker, ViewServices viewServices, string imageFolder,
                           IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(answers);
        Guard.ThrowIf.Argument.IsNull(composer);
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(compaction);
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(settingsWindow);
        Guard.ThrowIf.Argument.IsNull(picker);
        Guard.ThrowIf.Argument.IsNull(viewServices);
        Guard.ThrowIf.Argument.IsNull(imageFolder);
        Guard.ThrowIf.Argument.IsNull(log);
        _project = project;
        _answers = answers;
        _compaction = compaction;
        _configuration = configuration;
        _feedServices = new(viewServices.Browser, viewServices.FileViewer, imageFolder, log, OnCommandFailed,
                            ShowStatus);
        _log = log;
        Composer = composer;
        Context = context;
        SettingsWindow = settingsWindow;
        Picker = picker;
        // Send needs an open feed, nothing running and a message the composer can hand over; the
        // composer's own check covers images the selected model cannot read and attachments still
        // being read.
        SendCommand = new(SendAsync, () => Feed != null && !IsBusy && composer.CanTake, OnCommandFailed);
        // Stop cancels whichever token source is current, so it stops a compaction as well as an
        // answer; with nothing running the null check makes it do nothing.
        _stopCommand = new(() => _stop?.Cancel(), () => IsBusy, OnCommandFailed);
        _queueCommand = new(Queue, () => CanQueue, OnCommandFailed);
        _recallCommand = new(Recall, CanRecall, OnCommandFailed);
        // Compaction and clearing are offered only for a conversation with entries and never while
        // an answer or another compaction is running.
        CompactCommand = new(CompactAsync, () => Feed is { IsEmpty: false } && !IsBusy, OnCommandFailed);
        _clearCommand = new(() => IsClearPending = true, () => Feed is { IsEmpty: false } && !IsBusy, OnCommandFailed);
        // Confirmation also depends on the busy state, so a clear started before an answer began
        // cannot be confirmed until that answer is over.
        _confirmClearCommand = new(ConfirmClear, () => IsClearPending && !IsBusy, OnCommandFailed);
        CancelClearCommand = new RelayCommand(() => IsClearPending = false, () => true, OnCommandFailed);
        OpenSettingsCommand = new RelayCommand(settingsWindow.OpenModels, () => true, OnCommandFailed);
        OpenSetupSettingsCommand = new RelayCommand(OpenSetupSettings, () => true, OnCommandFailed);
        // The setup and the warning are stored before the feed exists, and the fields are set
        // directly rather than through a property, as nothing is bound yet.
        UpdateSetup();
        _settingsWarning = FindSettingsWarning();
        Feed = CreateFeed();
        // The indicator is pointed at the conversation here and again after every change of
        // conversation, so it never measures one that has been replaced.
        context.Watch(project.Conversation);
        project.Changed += OnConversationChanged;
        configuration.Changed += OnConfigurationChanged;
        settingsWindow.Models.Closed += OnSettingsClosed;
        composer.PropertyChanged += OnComposerChanged;
    }

    /// <summary>
    /// Gets the conversation the view renders, or <see langword="null"/> when it could not be opened.
    /// </summary>
    public FeedViewModel? Feed
    {
        get => _feed;
        private set => SetProperty(ref _feed, value);
    }

    /// <summary>
    /// Gets a value indicating whether the chat can be shown at all.
    /// </summary>
    public bool HasConversation => Feed != null;

    /// <summary>
    /// Gets the hint shown at the place of the conversation while it cannot be opened.
    /// </summary>
    public string NoConversationHint => _project.IsFailed ? Strings.ConversationFailed : Strings.NoProject;

    /// <summary>
    /// Gets the title of the open project, or <see langword="null"/> when no conversation is open.
    /// </summary>
    public string ProjectTitle => _project.Conversation?.Project.Title;

    /// <summary>
    /// Gets the input box; its content survives the hiding of the chat view.
    /// </summary>
    public ComposerViewModel Composer { get; }

    /// <summary>
    /// Gets the context window indicator, which takes no place at all when the window size is unknown.
    /// </summary>
    public ContextViewModel Context { get; }

    /// <summary>
    /// Gets the status line, or <see langword="null"/> when there is nothing to report.
    /// </summary>
    public string? Status
    {
        get => _status;
        private set => SetProperty(ref _status, value);
    }

    /// <summary>
    /// Gets the setup of the providers which failed to start or ask.
    /// </summary>
    public ProviderSetupViewModel? Setup
    {
        get => _setup;
        private set => SetProperty(ref _setup, value);
    }

    /// <summary>
    /// Gets the warning about settings the application could not use.
    /// </summary>
    public string? SettingsWarning
    {
        get => _settingsWarning;
        private set => SetProperty(ref _settingsWarning, value);
    }

    /// <summary>
    /// Gets a value indicating whether the model is being asked.
    /// </summary>
    public bool IsAnswering
    {
        get => _isAnswering;
        private set { if (SetProperty(ref _isAnswering, value)) OnBusyChanged(); }
    }

    /// <summary>
    /// Gets a value indicating whether the conversation is being compacted.
    /// </summary>
    public bool IsCompacting
    {
        get => _isCompacting;
        private set { if (SetProperty(ref _isCompacting, value)) OnBusyChanged(); }
    }

    /// <summary>
    /// Gets a value indicating whether an answer or a compaction is running.
    /// </summary>
    public bool IsBusy => IsAnswering || IsCompacting;

    /// <summary>
    /// Gets a value indicating whether the conversation is waiting to be cleared.
    /// </summary>
    public bool IsClearPending
    {
        get => _isClearPending;
        private set { if (SetProperty(ref _isClearPending, value)) _confirmClearCommand.RaiseCanExecuteChanged(); }
    }

    /// <summary>
    /// Gets the settings window with the model list and its settings pages.
    /// </summary>
    public SettingsWindowViewModel SettingsWindow { get; }

    /// <summary>
    /// Gets the model picker between the conversation and the window title.
    /// </summary>
    public ModelPickerViewModel Picker { get; }

    /// <summary>
    /// Gets the command which sends the message in the input box.
    /// </summary>
    public AsyncCommand SendCommand { get; }

    /// <summary>
    /// Gets the command which stops the answer which is being asked.
    /// </summary>
    public ICommand StopCommand => _stopCommand;

    /// <summary>
    /// Gets the command which moves the message in the input box to wait for the current answer.
    /// </summary>
    public ICommand QueueCommand => _queueCommand;

    /// <summary>
    /// Gets a value indicating whether the message in the input box can wait for the current answer.
    /// </summary>
    public bool CanQueue => Feed != null && Feed == _answerFeed && Composer.CanTake;

    /// <summary>
    /// Gets the command which brings back the last message which waits for the current answer or, when
    /// nothing waits, the last message of the conversation.
    /// </summary>
    public ICommand RecallCommand => _recallCommand;

    /// <summary>
    /// Gets the command which compacts the conversation.
    /// </summary>
    public AsyncCommand CompactCommand { get; }

    /// <summary>
    /// Gets the command which starts the clearing of the conversation.
    /// </summary>
    public ICommand ClearCommand => _clearCommand;

    /// <summary>
    /// Gets the command which removes the conversation after the user has confirmed it.
    /// </summary>
    public ICommand ConfirmClearCommand => _confirmClearCommand;

    /// <summary>
    /// Gets the command which leaves the clearing unconfirmed.
    /// </summary>
    public ICommand CancelClearCommand { get; }

    /// <summary>
    /// Gets the command which opens the settings window.
    /// </summary>
    public ICommand OpenSettingsCommand { get; }

    /// <summary>
    /// Gets the command which opens the settings window with the setup of the failing provider shown.
    /// </summary>
    public ICommand OpenSetupSettingsCommand { get; }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        _project.Changed -= OnConversationChanged;
        _configuration.Changed -= OnConfigurationChanged;
        SettingsWindow.Models.Closed -= OnSettingsClosed;
        Composer.PropertyChanged -= OnComposerChanged;
        // Both releases unsubscribe before disposing, so a disposed feed or setup raises no more
        // events into this view model.
        Release(Feed);
        Release(Setup);
    }

    /// <summary>
    /// Creates the view for the conversation of the open project, or <see langword="null"/> when it
    /// could not be opened.
    /// </summary>
    private FeedViewModel? CreateFeed()
    {
        Conversation? conversation = _project.Conversation;
        if (conversation == null) return null;
        FeedViewModel feed = new(conversation, _configuration.Current.Limits.MarkdownNestingDepth,
                                 _configuration.Current.DeveloperMode, _feedServices);
        // These handlers are removed in Release; every feed made here has to leave through it, or
        // the handlers keep the old feed alive.
        feed.PropertyChanged += OnFeedChanged;
        feed.Waiting.PropertyChanged += OnWaitingChanged;
        return feed;
    }

    /// <summary>
    /// Releases a view which might still be drawn; its pending work is cancelled by its disposal.
    /// </summary>
    private void Release(FeedViewModel? feed)
    {
        if (feed == null) return;
        feed.PropertyChanged -= OnFeedChanged;
        feed.Waiting.PropertyChanged -= OnWaitingChanged;
        feed.Dispose();
    }

    /// <summary>
    /// Updates the setup of the providers which failed to start or ask.
    /// </summary>
    private void UpdateSetup()
    {
        ProviderSetupViewModel? previous = Setup;
        // The new setup is set before the old one is released, so the view is never bound to a
        // disposed setup, not even for a moment.
        ProviderSetupViewModel? setup = SettingsWindow.Models.CreateSetup(_configuration.Current.SelectedModel);
        if (setup != null) setup.Saved += OnSetupSaved;
        Setup = setup;
        Release(previous);
    }

    /// <summary>
    /// Releases a setup which might still be drawn.
    /// </summary>
    private void Release(ProviderSetupViewModel? setup)
    {
        if (setup == null) return;
        setup.Saved -= OnSetupSaved;
        setup.Dispose();
    }

    /// <summary>
    /// Finds the warning about settings the application could not use, or <see langword="null"/>.
    /// </summary>
    private string? FindSettingsWarning()
    {
        // A file that could not be used at all takes precedence over single skipped entries, so
        // only one of the two warnings is ever shown.
        string? problem = _configuration.UserFileProblem;
        if (problem != null)
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.SettingsFileIgnored, SettingsWindow.Models.SettingsFile,
                                 problem);
        ImmutableArray<string> skipped = _configuration.SkippedUserEntries;
        if (!skipped.IsEmpty)
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.SettingsEntriesSkipped, SettingsWindow.Models.SettingsFile,
                                 string.Join("; ", skipped));
        return null;
    }

    /// <summary>
    /// Sends the message in the input box, hides it and shows the answer.
    /// </summary>
    private async Task SendAsync()
    {
        // The feed and the conversation are captured once; a clear or a compaction during the
        // answer may replace both properties, and the finally block still has to close what this
        // answer started.
        FeedViewModel? feed = Feed;
        Conversation? conversation = _project.Conversation;
        if (feed == null || conversation == null) return;
        Question question = Composer.Take();
        Status = null;
        using CancellationTokenSource stop = new();
        _stop = stop;
        _answerFeed = feed;
        IsAnswering = true;
        try
        {
            // ConfigureAwait(true) brings the finally block back to the UI thread, where it sets
            // bound properties and touches the composer.
            await _answers.AskAsync(conversation, question, feed, feed, stop.Token).ConfigureAwait(true);
        }
        finally
        {
            _stop = null;
            _answerFeed = null;
            // Unsent waiting messages are taken off the feed before it can be released, so none of
            // them is lost with it.
            feed.EndAnswer();
            ImmutableArray<Question> unsent = feed.Waiting.TakeAll();
            // The messages are put back only when the conversation is still the one they were
            // queued for; after a clear or a compaction they are dropped together with it.
            if (!unsent.IsEmpty && conversation == _project.Conversation) Composer.Restore(unsent);
            // A feed replaced during the answer was left alone by OnConversationChanged, so it is
            // released here; the shown feed stays.
            if (feed != Feed) Release(feed);
            // The busy flag is reset last, so the commands become usable again only after the feed
            // and the composer are settled.
            IsAnswering = false;
        }
    }

    /// <summary>
    /// Moves the message in the input box to wait for the current answer, to be sent as soon as it is
    /// over. A message which waits has not been handed to the model yet, so the question can still be
    /// changed without aborting anything.
    /// </summary>
    private void Queue() => Feed?.Waiting.Add(Composer.Take());

    /// <summary>
    /// Brings back the last message which waits for the current answer and, when nothing waits, the last
    /// message of the conversation — its text and the images it showed — so it can be changed and sent
    /// again. It fills the input box only while it is empty, so nothing already typed into it is lost.
    /// </summary>
    private void Recall()
    {
        // The newest waiting message wins over the conversation's last message; a waiting one
        // comes back with its attachments, but the conversation's message comes back as text only.
        Question? last = Feed?.Waiting.TakeLast();
        if (last != null)
        {
            Composer.Restore(ImmutableArray.Create(last));
            return;
        }
        string? text = LastMessageText();
        // Recalling from the conversation replaces the input, which CanRecall allows only while
        // the input is empty.
        if (text != null) Composer.Input = text;
    }

    /// <summary>
    /// Gets a value indicating whether a message can be brought back into the input box in an empty one.
    /// </summary>
    private bool CanRecall() => Feed != null && Composer.Input.Length == 0 &&
                                (Feed.Waiting.CanTakeLast || LastMessageText() != null);

    /// <summary>
    /// Gets the text of the last message the user has written, or <see langword="null"/> when there is none.
    /// </summary>
    private string? LastMessageText()
    {
        Conversation? conversation = _project.Conversation;
        // Blank or whitespace-only texts count as no text, so a message that had only images
        // cannot be recalled.
        string?       text = conversation?.Entries.OfType<UserMessageEntry>().LastOrDefault()?.Text;
        return string.IsNullOrWhiteSpace(text) ? null : text;
    }

    /// <summary>
    /// Compacts the conversation, with the indicator of the compaction shown.
    /// </summary>
    private async Task CompactAsync()
    {
        Conversation? conversation = _project.Conversation;
        if (conversation == null) return;
        // The entry count before compacting is kept to tell afterwards whether the compaction
        // changed anything.
        int length = conversation.Entries.Length;
        using CancellationTokenSource stop = new();
        _stop = stop;
        Status = Strings.Compacting;
        IsCompacting = true;
        bool isCompacted = false;
        try
        {
            await _compaction.CompactAsync(conversation, stop.Token).ConfigureAwait(true);
            isCompacted = true;
        }
        finally
        {
            _stop = null;
            IsCompacting = false;
            // "Nothing to compact" is shown only after a compaction that succeeded without
            // changing the entry count; a cancelled or failed one clears the status instead.
            Status = isCompacted && conversation.Entries.Length == length ? Strings.NothingToCompact : null;
        }
    }

    /// <summary>
    /// Removes the conversation after the user has confirmed it. A failure is shown in the status
    /// line; the conversation which could not be removed stays open and untouched.
    /// </summary>
    private void ConfirmClear()
    {
        // The pending flag is cleared first, so a failing clear does not leave the confirmation
        // showing.
        IsClearPending = false;
        Status = null;
        try { _project.Clear(); }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _log.Write("The conversation was not cleared: " + exception.Message);
            Status = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ClearFailed, exception.Message);
        }
    }

    /// <summary>
    /// Opens the settings window with the page of the provider the setup panel is for and its setup
    /// shown, so fixing the reported problem starts in the right place.
    /// </summary>
    private void OpenSetupSettings()
    {
        if (Setup != null) SettingsWindow.OpenProvider(Setup.ProviderId);
    }

    /// <summary>
    /// Raises the busy change and the state of every command with it.
    /// </summary>
    private void OnBusyChanged()
    {
        OnPropertyChanged(nameof(IsBusy));
        // CanQueue depends on _answerFeed, which changes together with the busy state, so it is
        // raised here as well.
        OnPropertyChanged(nameof(CanQueue));
        RaiseCommandsChanged();
    }

    /// <summary>
    /// Refreshes the state of every command.
    /// </summary>
    private void RaiseCommandsChanged()
    {
        SendCommand.RaiseCanExecuteChanged();
        _stopCommand.RaiseCanExecuteChanged();
        _queueCommand.RaiseCanExecuteChanged();
        _recallCommand.RaiseCanExecuteChanged();
        CompactCommand.RaiseCanExecuteChanged();
        _clearCommand.RaiseCanExecuteChanged();
        _confirmClearCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Shows the fact that a command failed, in the log and in the status line.
    /// </summary>
    private void OnCommandFailed(Exception exception)
    {
        _log.Write($"The chat command failed: {exception}");
        Status = Strings.UnexpectedError;
    }

    /// <summary>
    /// Shows a status of an answer which ends without one.
    /// </summary>
    private void ShowStatus(string status) => Status = status;

    /// <summary>
    /// Updates the commands which depend on whether the conversation is empty.
    /// </summary>
    private void OnFeedChanged(object? _, System.ComponentModel.PropertyChangedEventArgs __)
    {
        // Only IsEmpty affects the commands; other feed changes such as streaming text are ignored
        // to keep the commands from being refreshed for every one of them.
        if (__.PropertyName == nameof(FeedViewModel.IsEmpty)) RaiseCommandsChanged();
    }

    /// <summary>
    /// Updates the commands which depend on the input box.
    /// </summary>
    private void OnComposerChanged(object? _, System.ComponentModel.PropertyChangedEventArgs __)
    {
        if (__.PropertyName == nameof(ComposerViewModel.CanTake))
        {
            SendCommand.RaiseCanExecuteChanged();
            _queueCommand.RaiseCanExecuteChanged();
            OnPropertyChanged(nameof(CanQueue));
        }
        if (__.PropertyName == nameof(ComposerViewModel.Input)) _recallCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Updates the commands which depend on whether a message waits for the answer.
    /// </summary>
    private void OnWaitingChanged(object? _, System.ComponentModel.PropertyChangedEventArgs __)
    {
        if (__.PropertyName == nameof(WaitingMessagesViewModel.CanTakeLast)) _recallCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Replaces the view with the conversation a clear or a compaction made current. The feed being
    /// answered into is left alone — its own end closes it — every other one is closed, so its
    /// animation stops and its images leave the screen.
    /// </summary>
    private void OnConversationChanged(object? _, EventArgs __)
    {
        FeedViewModel? previous = Feed;
        Feed = CreateFeed();
        // The feed being answered into is not disposed here, because the running answer still
        // writes into it; SendAsync releases it when the answer ends.
        if (previous != _answerFeed) Release(previous);
        Context.Watch(_project.Conversation);
        // A confirmation asked for the conversation that has gone would clear the new one, so it
        // is dropped.
        IsClearPending = false;
        Status = null;
        OnPropertyChanged(nameof(HasConversation));
        OnPropertyChanged(nameof(NoConversationHint));
        OnPropertyChanged(nameof(ProjectTitle));
        OnPropertyChanged(nameof(CanQueue));
        RaiseCommandsChanged();
    }

    /// <summary>
    /// Updates the warning and the setup line of the picker after the settings changed.
    /// </summary>
    private void OnConfigurationChanged(object? _, EventArgs __)
    {
        UpdateSetup();
        SettingsWarning = FindSettingsWarning();
    }

    /// <summary>
    /// Rebuilds the setup line and the picker list from the models list, which the settings window may
    /// have changed without changing the settings file.
    /// </summary>
    private void OnSettingsClosed(object? _, EventArgs __)
    {
        UpdateSetup();
        Picker.Refresh();
    }

    /// <summary>
    /// Updates the setup line of the picker after the provider setup saved its settings.
    /// </summary>
    private void OnSetupSaved(object? _, EventArgs __) { UpdateSetup(); Picker.Refresh(); }
}
