using System;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The models page of the settings window. It turns the shipped catalog and the user file into
/// editable state for the page to show and change. The window reacts to the <see cref="Closed" />
/// event, which means the page no longer wants to be open.
/// </summary>
internal sealed class SettingsViewModel : SettingsPageViewModel
{
    private readonly ChatConfiguration _configuration;
    private readonly ChatActivity _activity;
    private readonly DpapiKeyStore _keys;
    private readonly IChatLog _log;
    private readonly ObservableCollection<ProviderEditorViewModel> _providers;
    private readonly RelayCommand _backCommand;
    private readonly RelayCommand _saveCommand;
    private readonly RelayCommand _stopAnswerCommand;

    private ImmutableArray<string> _removedProviderIds;
    private ProviderEditorViewModel? _selectedProvider;
    private ImmutableArray<ModelId> _modelChoices;
    private ModelId? _selectedModel;
    private string? _saveError;
    private string? _error;

    internal SettingsViewModel(
        ChatConfiguration configuration,
        ChatActivity activity,
        DpapiKeyStore keys,
        ChatFolders folders,
        IChatLog log)
    {
        // The folders are needed only for the two paths read here; no reference to them is kept.
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(activity);
        Guard.ThrowIf.Argument.IsNull(keys);
        Guard.ThrowIf.Argument.IsNull(folders);
        Guard.ThrowIf.Argument.IsNull(log);

        _configuration = configuration;
        _activity = activity;
        _keys = keys;
        _log = log;
        _providers = [];
        _removedProviderIds = [];
        _modelChoices = [];

        SettingsFile = Path.Combine(folders.UserFolder, "settings.json");
        LogFile = folders.LogFile;
        Providers = new ReadOnlyObservableCollection<ProviderEditorViewModel>(_providers);

        OpenProviderCommand = new RelayCommand<ProviderEditorViewModel>(
            provider => SelectedProvider = provider,
            _providers.Contains,
            OnCommandFailed);
        RemoveProviderCommand = new RelayCommand<ProviderEditorViewModel>(
            RemoveProvider,
            provider => !provider.IsShipped && _providers.Contains(provider),
            OnCommandFailed);
        AddProviderCommand = new RelayCommand(AddProvider, () => true, OnCommandFailed);
        _backCommand = new RelayCommand(
            () => SelectedProvider = null,
            () => SelectedProvider is not null,
            OnCommandFailed);
        // Saving is offered only when the form has no error and the chat is idle; OnBusyChanged
        // re-asks this when the chat's state changes.
        _saveCommand = new RelayCommand(Save, () => FindFormError() is null && !IsChatBusy, OnCommandFailed);
        CancelCommand = new RelayCommand(Cancel, () => true, OnCommandFailed);
        _stopAnswerCommand = new RelayCommand(_activity.StopAnswer, () => IsAnswering, OnCommandFailed);
        _activity.BusyChanged += OnBusyChanged;

        Reload();
    }

    /// <summary>
    /// Raised when the page no longer wants to be open; the window arranges the closing.
    /// </summary>
    public event EventHandler? Closed;

    /// <inheritdoc />
    public override string Title => Strings.ModelsPage;

    /// <summary>
    /// The providers being edited, in display order.
    /// </summary>
    public ReadOnlyObservableCollection<ProviderEditorViewModel> Providers { get; }

    /// <summary>
    /// The provider whose page is showing, or <see langword="null" />.
    /// </summary>
    public ProviderEditorViewModel? SelectedProvider
    {
        get => _selectedProvider;
        private set
        {
            if (SetProperty(ref _selectedProvider, value))
            {
                _backCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public ICommand OpenProviderCommand { get; }

    public ICommand RemoveProviderCommand { get; }

    public ICommand AddProviderCommand { get; }

    public ICommand BackCommand => _backCommand;

    public ICommand SaveCommand => _saveCommand;

    public ICommand CancelCommand { get; }

    public ICommand StopAnswerCommand => _stopAnswerCommand;

    /// <summary>
    /// The models the model list can show, in the order the providers list them. A provider whose
    /// name is not a valid identifier and a model whose editor shows an error are not offered.
    /// </summary>
    public ImmutableArray<ModelId> ModelChoices
    {
        get => _modelChoices;
        private set
        {
            // Compares element by element, so a freshly built but equal list raises no change and
            // does not disturb the selection in the view.
            if (!value.SequenceEqual(_modelChoices))
            {
                _modelChoices = value;
                OnPropertyChanged();
                // The model list binds to both, so the selection is re-announced after the choices
                // change under it.
                OnPropertyChanged(nameof(SelectedModel));
            }
        }
    }

    /// <summary>
    /// The model chosen to be default.
    /// </summary>
    public ModelId? SelectedModel
    {
        get => _selectedModel;
        set
        {
            // Null from the view is ignored, so a list briefly losing its item cannot clear the
            // choice; only Refresh clears it, when the model is gone.
            if (value is not null && SetProperty(ref _selectedModel, value))
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// A value indicating whether the chat is doing something; saving waits until it is not.
    /// </summary>
    public bool IsChatBusy => _activity.IsBusy;

    /// <summary>
    /// A value indicating whether an answer is being given, and can be stopped.
    /// </summary>
    public bool IsAnswering => _activity.IsAnswering;

    /// <summary>
    /// The message describing why the form cannot be saved; <see langword="null" /> when it can.
    /// </summary>
    public string? Error
    {
        get => _error;
        private set => SetProperty(ref _error, value);
    }

    /// <summary>
    /// The file the page saves to.
    /// </summary>
    public string SettingsFile { get; }

    /// <summary>
    /// The log file.
    /// </summary>
    public string LogFile { get; }

    /// <summary>
    /// Takes back every change made since the page was opened.
    /// </summary>
    public void Reload()
    {
        // Iterates over a copy because Forget removes from the collection being walked.
        foreach (var provider in _providers.ToArray())
        {
            Forget(provider);
        }

        var current = _configuration.Current;

        foreach (var provider in current.Providers)
        {
            Track(new ProviderEditorViewModel(
                provider,
                _configuration.Shipped.FindProvider(provider.Id),
                current.FieldValues,
                _keys,
                OnCommandFailed));
        }

        _removedProviderIds = [];
        _saveError = null;
        SelectedProvider = null;
        // Set through the field so the setter's Refresh does not run before the providers are
        // tracked; one Refresh follows.
        SetProperty(ref _selectedModel, current.SelectedModel, nameof(SelectedModel));
        Refresh();
    }

    /// <summary>
    /// Creates the setup page for the provider a model belongs to, or <see langword="null" /> when
    /// none is needed.
    /// </summary>
    /// <param name="model">The model that was chosen.</param>
    public ProviderSetupViewModel? CreateSetup(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        return ProviderSetupViewModel.CreateIfNeeded(model, _configuration, _activity, _keys, _log);
    }

    /// <summary>
    /// Shows the page of a provider, discarding the changes made since the page was opened, so the
    /// fields are what the file says.
    /// </summary>
    /// <param name="providerId">The provider's identifier.</param>
    public void OpenProvider(string providerId)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);

        // Reloads first, so the provider is looked up among fresh editors; an unknown id leaves no
        // page selected.
        Reload();
        SelectedProvider = _providers.FirstOrDefault(
            provider => string.Equals(provider.Id, providerId, StringComparison.Ordinal));
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        _activity.BusyChanged -= OnBusyChanged;

        foreach (var provider in _providers.ToArray())
        {
            Forget(provider);
        }
    }

    /// <summary>
    /// Whether an exception is about writing the file: it states why the file could not be saved.
    /// </summary>
    /// <param name="exception">The exception.</param>
    internal static bool IsSaveFailure(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        // ArgumentException is included because a bad path or value can surface as one while
        // writing; anything else reaches OnCommandFailed.
        return exception is IOException
            or UnauthorizedAccessException
            or InvalidDataException
            or System.ComponentModel.Win32Exception
            or ArgumentException;
    }

    private string? FindFormError()
    {
        // A provider editor's own error wins over the checks across providers.
        var cardError = _providers.Select(provider => provider.Error).FirstOrDefault(error => error is not null);

        if (cardError is not null)
        {
            return cardError;
        }

        // Ids are trimmed before grouping, so "a" and " a" count as the same provider and block
        // saving.
        var duplicate = _providers
            .GroupBy(provider => provider.Id.Trim(), StringComparer.Ordinal)
            .FirstOrDefault(group => group.Count() > 1);

        if (duplicate is not null)
        {
            return string.Format(CultureInfo.CurrentCulture, Strings.ProviderIdTaken, duplicate.Key);
        }

        return SelectedModel is null ? Strings.ModelNotChosen : null;
    }

    /// <summary>
    /// Trimmed ids, so a choice matches what Save writes. Distinct drops a model listed twice by
    /// one provider.
    /// </summary>
    private ImmutableArray<ModelId> FindModelChoices() => _providers
        .Where(provider => ProviderSettings.IsValidId(provider.Id.Trim()))
        .SelectMany(provider => provider.Models.Where(model => model.Error is null)
            .Select(model => new ModelId(provider.Id.Trim(), model.Id.Trim())))
        .Distinct()
        .ToImmutableArray();

    private void Refresh()
    {
        ModelChoices = FindModelChoices();

        // A chosen model that no longer exists is dropped quietly; FindFormError then reports that
        // none is chosen.
        if (SelectedModel is ModelId selected && !HasModel(selected))
        {
            SetProperty(ref _selectedModel, null, nameof(SelectedModel));
        }

        // A form error hides the last save failure; the save failure shows only when the form is
        // otherwise fine.
        Error = FindFormError() ?? _saveError;
        _saveCommand.RaiseCanExecuteChanged();
    }

    private bool HasModel(ModelId model) => _providers.Any(provider => string.Equals(
        provider.Id.Trim(),
        model.Provider,
        StringComparison.Ordinal)
        && provider.Models.Any(editor => string.Equals(editor.Id.Trim(), model.Model, StringComparison.Ordinal)));

    private void Track(ProviderEditorViewModel provider)
    {
        provider.Changed += OnProviderChanged;
        _providers.Add(provider);
    }

    /// <summary>
    /// Unsubscribes before disposing so a late Changed cannot reach this page.
    /// </summary>
    private void Forget(ProviderEditorViewModel provider)
    {
        provider.Changed -= OnProviderChanged;
        _providers.Remove(provider);
        provider.Dispose();
    }

    private void OnBusyChanged(object? sender, EventArgs __)
    {
        OnPropertyChanged(nameof(IsChatBusy));
        OnPropertyChanged(nameof(IsAnswering));
        _saveCommand.RaiseCanExecuteChanged();
        _stopAnswerCommand.RaiseCanExecuteChanged();
    }

    private void OnProviderChanged(object? sender, EventArgs __)
    {
        // Any edit clears the last save failure, as the user may have fixed its cause.
        _saveError = null;
        Refresh();
    }

    private void AddProvider()
    {
        var provider = new ProviderEditorViewModel(null, null, [], _keys, OnCommandFailed);
        Track(provider);
        SelectedProvider = provider;
        Refresh();
    }

    private void RemoveProvider(ProviderEditorViewModel provider)
    {
        // Only providers already in the file have a stored key to delete; a new one is just
        // dropped.
        if (!provider.IsNew)
        {
            // The key is deleted only after a successful save, so cancelling keeps it.
            _removedProviderIds = _removedProviderIds.Add(provider.Id);
        }

        if (SelectedProvider == provider)
        {
            SelectedProvider = null;
        }

        Forget(provider);
        Refresh();
    }

    private void Save()
    {
        // Build returns null for an editor that cannot be built, and OfType drops it; the count
        // check below then stops the save.
        var providers = _providers
            .Select(provider => provider.Build())
            .OfType<ProviderSettings>()
            .Select(provider => ProviderProtocol.For(provider.Api).FillFromShipped(provider, _configuration.Shipped))
            .ToImmutableArray();

        if (providers.Length != _providers.Count || SelectedModel is not ModelId model)
        {
            return;
        }

        var previous = _configuration.Current;
        var fieldValues = _providers.SelectMany(provider => provider.BuildFieldValues()).ToImmutableArray();
        // Effort choices for providers no longer present are dropped, e.g. choices for ids a and b
        // with only a kept leaves one.
        var effortChoices = previous.EffortChoices
            .Where(choice => providers.Any(provider => string.Equals(provider.Id, choice.Provider, StringComparison.Ordinal)))
            .ToImmutableArray();

        try
        {
            _configuration.Save(new ChatSettings(
                model,
                providers,
                previous.Limits,
                previous.Compaction,
                previous.Attachments,
                previous.Memory,
                previous.Search,
                previous.Texts,
                fieldValues,
                effortChoices,
                previous.DeveloperMode));

            // Keys change only after the file is written, so a failed write leaves the stored keys
            // as they were.
            foreach (var id in _removedProviderIds)
            {
                _keys.Delete(id);
            }

            _removedProviderIds = [];

            foreach (var provider in _providers)
            {
                provider.ApplyKey();
            }
        }
        catch (Exception exception) when (IsSaveFailure(exception))
        {
            _log.Write($"The chat settings were not saved: {exception.Message}");
            _saveError = string.Format(CultureInfo.CurrentCulture, Strings.SettingsSaveFailed, exception.Message);
            Refresh();
            return;
        }

        // Reached only on success; a failure keeps the page open showing the error.
        Closed?.Invoke(this, EventArgs.Empty);
    }

    private void Cancel()
    {
        // Reload before closing so the discarded edits are not shown when the window reopens.
        Reload();
        Closed?.Invoke(this, EventArgs.Empty);
    }

    private void OnCommandFailed(Exception exception)
    {
        _log.Write($"The settings command failed: {exception}");
        // The exception detail goes only to the log; the page shows a fixed message.
        Error = Strings.UnexpectedError;
    }
}
