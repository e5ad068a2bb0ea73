using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>The card that shows before a chat with a model whose provider still lacks its key or field values.</summary>
internal sealed class ProviderSetupViewModel
    : ViewModel
  {
    private const string Ellipsis = "…";

    private readonly ModelId _model;
    private readonly ChatConfiguration _configuration;
    private readonly ChatActivity _activity;
    private readonly DpapiKeyStore _keys;
    private readonly IChatLog _log;
    private readonly RelayCommand _saveCommand;
    private string? _error;
    private string _keyInput = "";

    private ProviderSetupViewModel(
      ModelId model,
      bool needsKey,
      ImmutableArray<ProviderField> fields,
      ChatConfiguration configuration,
      ChatActivity activity,
      DpapiKeyStore keys,
      IChatLog log)
      {
        _model = model;
        NeedsKey = needsKey;
        _configuration = configuration;
        _activity = activity;
        _keys = keys;
        _log = log;
        _saveCommand = new RelayCommand(Save, CanSave, OnCommandFailed);
        // Each input gets the Save command, which it can run itself.
        Fields = [.. fields.Select(field => new FieldInputViewModel(field, _saveCommand))];
        foreach (FieldInputViewModel field in Fields)
          field.Changed += OnFieldChanged;
        _activity.BusyChanged += OnBusyChanged;
      }

    /// <summary>Tells the window a provider was set up.</summary>
    internal event EventHandler? Saved;

    /// <summary>The id of the provider the card sets up.</summary>
    public string ProviderId => _model.Provider;

    /// <summary>The card's heading, naming the provider.</summary>
    public string Title =>
      string.Format(CultureInfo.CurrentCulture, Strings.SetupTitle, ProviderId);

    /// <summary>True while the provider still lacks its key.</summary>
    public bool NeedsKey
      {
        get;
      }

    /// <summary>The missing field values the provider descriptor asks for, in order.</summary>
    public ImmutableArray<FieldInputViewModel> Fields
      {
        get;
      }

    /// <summary>The request address of the setup model with the typed values; null without fields or a prefix.</summary>
    /// <remarks>A field still left blank shows as an ellipsis.</remarks>
    public string? ModelAddress
    {
      get
        {
          ChatSettings settings = _configuration.Current;
          // Without missing fields the card shows no address, so the settings are not searched.
          ProviderSettings? provider = Fields.IsEmpty ? null : settings.FindProvider(ProviderId);
          // Each field the prefix names: the typed value, else the stored one, else nothing.
          string? prefix = provider?.ExpandModelPrefix(
            @field => InputOf(@field) ?? settings.FindFieldValue(ProviderId, @field) ?? "");
          return prefix is null
            ? null
            : string.Format(CultureInfo.CurrentCulture, Strings.ModelAddress, prefix + _model.Model);
        }
    }

    /// <summary>The key being typed.</summary>
    public string KeyInput
      {
        get => _keyInput;
        set
          {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            if (SetProperty(ref _keyInput, value))
              _saveCommand.RaiseCanExecuteChanged();
          }
      }

    /// <summary>True while the chat is busy, which disables Save.</summary>
    public bool IsChatBusy => _activity.IsBusy;

    /// <summary>The refused save's reason; null while the card, or its last save, is fine.</summary>
    public string? Error
      {
        get => _error;
        private set => SetProperty(ref _error, value);
      }

    /// <summary>The command of the Save button.</summary>
    public ICommand SaveCommand => _saveCommand;

    /// <summary>The setup card; null while the model has no provider or that one is ready.</summary>
    internal static ProviderSetupViewModel? CreateIfNeeded(
      ModelId model,
      ChatConfiguration configuration,
      ChatActivity activity,
      DpapiKeyStore keys,
      IChatLog log)
      {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
        Guard.ThrowIf.Argument.IsNull(activity, nameof(activity));
        Guard.ThrowIf.Argument.IsNull(keys, nameof(keys));
        Guard.ThrowIf.Argument.IsNull(log, nameof(log));
        ProviderSettings? provider = configuration.Current.FindProvider(model.Provider);
        if (provider is null)
          return null;
        // The card exists only while something is missing: the key, the field values, or both.
        ProviderReadiness readiness = ProviderReadiness.Of(provider, configuration.Current, keys);
        return readiness.IsReady
          ? null
          : new ProviderSetupViewModel(
            model,
            readiness.NeedsKey,
            readiness.MissingFields,
            configuration,
            activity,
            keys,
            log);
      }

    protected override void FreeManagedResources()
      {
        _activity.BusyChanged -= OnBusyChanged;
        foreach (FieldInputViewModel field in Fields)
          {
            field.Changed -= OnFieldChanged;
            field.Dispose();
          }
      }

    /// <summary>True while the chat is idle and the form is complete, key and fields.</summary>
    private bool CanSave() =>
      !IsChatBusy
      && (!NeedsKey || KeyInput.Trim().Length > 0)
      && Fields.All(field => field.Input.Trim().Length > 0);

    private void Save()
      {
        try
          {
            // The key goes first, so a settings write that fails afterwards leaves it saved.
            if (NeedsKey)
              _keys.Save(ProviderId, KeyInput.Trim());
            if (!Fields.IsEmpty)
              {
                ChatSettings settings = Fields.Aggregate(
                  _configuration.Current,
                  (current, field) => current.WithFieldValue(
                    new FieldValue(ProviderId, field.Id, field.Input.Trim())));
                // All field values are written in one Save, so a failed write stores none of them.
                _configuration.Save(settings);
              }
          }
        catch (Exception exception) when (SettingsViewModel.IsSaveFailure(exception))
          {
            _log.Write($"The provider '{ProviderId}' was not set up: {exception.Message}");
            Error = string.Format(CultureInfo.CurrentCulture, Strings.SettingsSaveFailed, exception.Message);
            return;
          }
        // Saved is raised only after the key and the fields were both stored.
        Saved?.Invoke(this, EventArgs.Empty);
      }

    /// <summary>What the address reads for its field: the typed value, an ellipsis while blank.</summary>
    private string? InputOf(string fieldId)
      {
        var field = Fields.FirstOrDefault(candidate => string.Equals(candidate.Id, fieldId, StringComparison.Ordinal));
        // Null means the card has no input for the field, so the caller falls back to the stored
        // value.
        return field is null
          ? null
          : field.Input.Trim() is { Length: > 0 } value
            ? value
            : Ellipsis;
      }

    private void OnBusyChanged(object? _, EventArgs __)
      {
        OnPropertyChanged(nameof(IsChatBusy));
        _saveCommand.RaiseCanExecuteChanged();
      }

    private void OnFieldChanged(object? _, EventArgs __)
      {
        OnPropertyChanged(nameof(ModelAddress));
        _saveCommand.RaiseCanExecuteChanged();
      }

    /// <summary>Logs a failed command and tells the window what it can do next.</summary>
    private void OnCommandFailed(Exception exception)
      {
        _log.Write($"The provider setup command failed: {exception}");
        Error = Strings.UnexpectedError;
      }
  }
