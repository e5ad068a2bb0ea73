using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>The page the settings window shows for one provider.</summary>
/// <remarks>It owns its model and field editors and disposes them; Save reads the editors at save time.</remarks>
internal sealed class ProviderEditorViewModel
    : ViewModel
  {
    private readonly ProviderSettings? _shipped;
    private readonly ImmutableArray<FieldValue> _values;
    private readonly DpapiKeyStore _keys;
    private readonly RelayCommand _resetCommand;
    private readonly RelayCommand _deleteKeyCommand;
    private string? _modelPrefix;
    private ImmutableArray<ProviderField> _fields;
    private ImmutableArray<FieldEditorViewModel> _fieldEditors;
    private bool? _keyRequired;
    private bool _omitEffortNone;
    private Uri? _authAddress;
    private int? _maxRequestImages;
    private string _id;
    private ProviderApiOption _api;
    private string _address;
    private bool _hasKey;
    private bool _isKeyDeletePending;
    private string? _error;
    private bool _isChanged;

    private readonly ObservableCollection<ModelEditorViewModel> _models = [];

    private string _keyInput = "";

    /// <summary>Tells the window the page changed.</summary>
    internal event EventHandler? Changed;

    /// <summary>Creates the page of one provider from its settings, and its keys from the store.</summary>
    /// <param name="provider">The provider to show, or null for a new one.</param>
    /// <param name="shipped">The provider as it ships, or null when that id does not ship.</param>
    /// <param name="values">The field values the settings store, read by every provider.</param>
    /// <param name="keys">The provider keys the DPAPI blob holds.</param>
    internal ProviderEditorViewModel(
      ProviderSettings? provider,
      ProviderSettings? shipped,
      ImmutableArray<FieldValue> values,
      DpapiKeyStore keys,
      Action<Exception> onCommandFailed)
      {
        // The field values are kept for every provider; FindValue picks this provider's by the id
        // given at construction, not the id typed later.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!values.IsDefault, nameof(values));
        Guard.ThrowIf.Argument.IsNull(keys, nameof(keys));
        Guard.ThrowIf.Argument.IsNull(onCommandFailed, nameof(onCommandFailed));
        _shipped = shipped;
        _values = values;
        _keys = keys;
        IsNew = provider is null;
        _id = provider?.Id ?? "";
        _api = ProviderApiOption.For(provider?.Api ?? ProviderApi.OpenAiCompatible);
        _address = provider?.BaseAddress.OriginalString ?? "";
        _modelPrefix = provider?.ModelPrefix;
        _fields = provider?.Fields ?? ImmutableArray<ProviderField>.Empty;
        _fieldEditors = CreateFieldEditors(_fields);
        _keyRequired = provider?.KeyRequired;
        _omitEffortNone = provider?.OmitEffortNone ?? false;
        _authAddress = provider?.AuthAddress;
        _maxRequestImages = provider?.MaxRequestImages;
        // A new provider has no saved key yet, even when the store holds one under the same id.
        _hasKey = provider is not null && keys.HasKey(_id);
        Models = new ReadOnlyObservableCollection<ModelEditorViewModel>(_models);
        AddModelCommand = new RelayCommand(AddModel, () => true, onCommandFailed);
        RemoveModelCommand = new RelayCommand<ModelEditorViewModel>(
          RemoveModel,
          model => _models.Contains(model),
          onCommandFailed);
        _resetCommand = new RelayCommand(Reset, () => IsChanged, onCommandFailed);
        _deleteKeyCommand = new RelayCommand(
          MarkKeyDeletePending,
          () => HasKey && !IsKeyDeletePending,
          onCommandFailed);
        // A new provider starts with one blank model, so the page shows a row to type into rather
        // than only the missing-models error.
        if (provider is null)
          AddEditor(model: null);
        else
          foreach (ModelSettings model in provider.Models)
            AddEditor(model);
        // Both states are computed once here, because Edit only recomputes them after a change.
        _error = FindError();
        _isChanged = FindIsChanged();
      }

    /// <summary>True while the provider awaits its first Save.</summary>
    public bool IsNew { get; }

    /// <summary>True while there is a shipped provider Reset can restore.</summary>
    public bool IsShipped => _shipped is not null;

    /// <summary>True while the page differs from the shipped provider.</summary>
    public bool IsChanged
      {
        get => _isChanged;
        private set => SetProperty(ref _isChanged, value);
      }

    /// <summary>The id a new provider saves under, and the title the picker shows.</summary>
    public string Id
      {
        get => _id;
        set
          {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // A saved provider keeps its id, because the key, the field values and the model
            // references are stored under it.
            if (!IsNew && !string.Equals(value, _id, StringComparison.Ordinal))
              throw new InvalidOperationException("Only a new provider can be renamed.");
            // Title is derived from Id, so it is raised only when the id really changed.
            if (Edit(ref _id, value))
              OnPropertyChanged(nameof(Title));
          }
      }

    /// <summary>The protocol the base address is read with.</summary>
    public ProviderApiOption Api
      {
        get => _api;
        set
          {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // KeyState depends on the protocol's RequiresKey when the provider does not set
            // KeyRequired.
            if (Edit(ref _api, value))
              {
                OnPropertyChanged(nameof(Summary));
                OnPropertyChanged(nameof(KeyState));
              }
          }
      }

    /// <summary>The text of the base address, which may be half typed.</summary>
    public string Address
      {
        get => _address;
        set
          {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            if (Edit(ref _address, value))
              OnPropertyChanged(nameof(Summary));
          }
      }

    /// <summary>The editors the provider descriptor asks for, blank when its fields are.</summary>
    public ImmutableArray<FieldEditorViewModel> Fields => _fieldEditors;

    /// <summary>The editors of the models the provider serves.</summary>
    public ReadOnlyObservableCollection<ModelEditorViewModel> Models
      {
        get;
      }

    /// <summary>The command that adds a blank model.</summary>
    public ICommand AddModelCommand
      {
        get;
      }

    /// <summary>The command that removes one model.</summary>
    public ICommand RemoveModelCommand
      {
        get;
      }

    /// <summary>The command that restores the shipped provider; only a changed page.</summary>
    public ICommand ResetCommand => _resetCommand;

    /// <summary>The command that marks the saved key for deletion.</summary>
    public ICommand DeleteKeyCommand => _deleteKeyCommand;

    /// <summary>The list label: the id being typed, or the prompt while it is blank.</summary>
    public string Title =>
      Id.Trim().Length == 0
        ? Strings.NewProvider
        : Id.Trim();

    /// <summary>The row under the title: the protocol and the address it serves.</summary>
    public string Summary =>
      string.Format(CultureInfo.CurrentCulture, Strings.ProviderSummary, Api.Title, Address.Trim());

    /// <summary>True while the store holds the key of the provider as it sits on disk.</summary>
    public bool HasKey
      {
        get => _hasKey;
        private set => SetProperty(ref _hasKey, value);
      }

    /// <summary>The key the provider will save under; empty while it saves nothing new.</summary>
    public string KeyInput
      {
        get => _keyInput;
        set
          {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            if (Edit(ref _keyInput, value))
              OnPropertyChanged(nameof(KeyState));
          }
      }

    /// <summary>True while the saved key is marked for deletion.</summary>
    public bool IsKeyDeletePending
      {
        get => _isKeyDeletePending;
        private set => SetProperty(ref _isKeyDeletePending, value);
      }

    /// <summary>What the key row reads: typed, saved, marked for deletion, optional, or missing.</summary>
    public string KeyState => GetKeyState();

    /// <summary>The reason the provider cannot be saved, or null while it can.</summary>
    public string? Error
      {
        get => _error;
        private set => SetProperty(ref _error, value);
      }

    /// <summary>The provider the editors describe, or null when they describe none.</summary>
    /// <remarks>The key stays out of it: ApplyKey applies it after the provider is saved.</remarks>
    internal ProviderSettings? Build()
      {
        // A page with an error builds nothing, so FindIsChanged counts an invalid page as
        // differing from the shipped one.
        if (Error is not null)
          return null;
        // Editors whose Build returns null are dropped here.
        ImmutableArray<ModelSettings> models = [.. _models.Select(model => model.Build()).OfType<ModelSettings>()];
        return new ProviderSettings(
          Id.Trim(),
          Api.Api,
          new Uri(Address.Trim(), UriKind.Absolute),
          models,
          _modelPrefix,
          _fields,
          _keyRequired,
          _omitEffortNone)
          {
            AuthAddress = _authAddress,
            MaxRequestImages = _maxRequestImages
          };
      }

    /// <summary>The typed field values, each trimmed, in editor order.</summary>
    internal ImmutableArray<FieldValue> BuildFieldValues() =>
      [.. _fieldEditors
          .Where(editor => editor.Value.Trim().Length > 0)
          .Select(editor => new FieldValue(Id.Trim(), editor.Id, editor.Value.Trim()))];

    /// <summary>Applies the key: the typed key, or the deletion of the saved one.</summary>
    /// <remarks>
    /// The key lives beyond ChatSettings, so Save applies it after it wrote the providers:
    /// a rejected write then leaves the key as saved rather than split from its provider.
    /// </remarks>
    internal void ApplyKey()
      {
        string key = KeyInput.Trim();
        // A typed key wins over a pending deletion; typing a key after marking deletion replaces
        // the saved key.
        if (key.Length > 0)
          {
            _keys.Save(Id.Trim(), key);
            HasKey = true;
          }
        else if (IsKeyDeletePending)
          {
            _keys.Delete(Id.Trim());
            HasKey = false;
          }
        else
          return;
        // The typed key is cleared only after the store accepted it; if Save or Delete throws, the
        // input and the pending mark stay for another try.
        SetProperty(ref _keyInput, "", nameof(KeyInput));
        IsKeyDeletePending = false;
        OnKeyChanged();
      }

    protected override void FreeManagedResources()
      {
        foreach (ModelEditorViewModel model in _models)
          Release(model);
        ReleaseFieldEditors();
      }

    /// <summary>True while the address is absolute and a valid base address.</summary>
    private static bool IsHttpAddress(string address) =>
      Uri.TryCreate(address, UriKind.Absolute, out Uri? uri)
      && ProviderSettings.IsValidBaseAddress(uri);

    /// <summary>The state the key row shows: a key typed or marked now wins over the saved one.</summary>
    private string GetKeyState()
      {
        if (KeyInput.Trim().Length > 0)
          return Strings.KeyStateNew;
        if (IsKeyDeletePending)
          return Strings.KeyStateDeletePending;
        if (HasKey)
          return Strings.KeyStateSaved;
        // The provider's own KeyRequired overrides the protocol default; null means the protocol
        // decides.
        bool required = _keyRequired ?? Api.Protocol.RequiresKey;
        return required ? Strings.KeyStateMissing : Strings.KeyStateOptional;
      }

    /// <summary>The reason the typed state cannot be saved, or null while it can.</summary>
    private string? FindError()
      {
        string id = Id.Trim();
        if (!ProviderSettings.IsValidId(id))
          return Strings.ProviderIdInvalid;
        if (!IsHttpAddress(Address.Trim()))
          return Strings.AddressInvalid;
        if (_models.Count == 0)
          return Strings.ModelsRequired;
        // Only the first model error is shown; the duplicate check runs only once every model is
        // valid.
        string? modelError = _models.Select(model => model.Error).FirstOrDefault(error => error is not null);
        if (modelError is not null)
          return modelError;
        // Ids are compared trimmed and ordinally, so " gpt" and "gpt" clash but "GPT" and "gpt" do
        // not.
        var duplicate = _models
          .GroupBy(model => model.Id.Trim(), StringComparer.Ordinal)
          .FirstOrDefault(group => group.Count() > 1);
        return duplicate is null
          ? null
          : string.Format(CultureInfo.CurrentCulture, Strings.ModelIdTaken, duplicate.Key);
      }

    /// <summary>The single place a change to the page is stored and reported.</summary>
    private bool Edit<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
      {
        // An unchanged value neither re-checks the page nor raises Changed.
        if (!SetProperty(ref field, value, propertyName))
          return false;
        OnEdited();
        return true;
      }

    /// <summary>True while a shipped provider differs from the page.</summary>
    private bool FindIsChanged() =>
      _shipped is not null && !_shipped.Equals(Build());

    /// <summary>Re-checks the page and tells the window the provider changed.</summary>
    private void OnEdited()
      {
        Error = FindError();
        IsChanged = FindIsChanged();
        _resetCommand.RaiseCanExecuteChanged();
        Changed?.Invoke(this, EventArgs.Empty);
      }

    /// <summary>Shows the key row with its new state.</summary>
    private void OnKeyChanged()
      {
        OnPropertyChanged(nameof(KeyState));
        _deleteKeyCommand.RaiseCanExecuteChanged();
      }

    /// <summary>A model editor reported a change.</summary>
    private void OnModelChanged(object? _, EventArgs __) =>
      OnEdited();

    /// <summary>A field editor reported a change.</summary>
    private void OnFieldChanged(object? _, EventArgs __) =>
      OnEdited();

    private void AddModel()
      {
        AddEditor(model: null);
        OnEdited();
      }

    private void RemoveModel(ModelEditorViewModel model)
      {
        _models.Remove(model);
        Release(model);
        OnEdited();
      }

    /// <summary>Restores the shipped provider: its protocol, base address, fields and models.</summary>
    private void Reset()
      {
        ProviderSettings shipped = _shipped
          ?? throw new InvalidOperationException("Only a shipped provider can be restored.");
        // The typed field values and key stay: Reset restores only what the provider is built from.
        SetProperty(ref _api, ProviderApiOption.For(shipped.Api), nameof(Api));
        SetProperty(ref _address, shipped.BaseAddress.OriginalString, nameof(Address));
        _modelPrefix = shipped.ModelPrefix;
        _keyRequired = shipped.KeyRequired;
        _omitEffortNone = shipped.OmitEffortNone;
        _authAddress = shipped.AuthAddress;
        _maxRequestImages = shipped.MaxRequestImages;
        // Editors are recreated only when the field list differs, so equal fields keep their
        // editors and typed values.
        if (!_fields.SequenceEqual(shipped.Fields))
          {
            // The restored editors keep the values typed so far, and the stored ones otherwise.
            ImmutableArray<FieldEditorViewModel> restored = CreateFieldEditors(shipped.Fields);
            ReleaseFieldEditors();
            _fields = shipped.Fields;
            SetProperty(ref _fieldEditors, restored, nameof(Fields));
          }
        // The models are copied before Clear, so the view loses them before they are unhooked and
        // disposed.
        List<ModelEditorViewModel> models = [.. _models];
        _models.Clear();
        foreach (ModelEditorViewModel model in models)
          Release(model);
        foreach (ModelSettings model in shipped.Models)
          AddEditor(model);
        OnPropertyChanged(nameof(Summary));
        OnKeyChanged();
        OnEdited();
      }

    /// <summary>The stored value of the field, or null while it stores none.</summary>
    private string? FindValue(ImmutableArray<FieldValue> values, string fieldId) =>
      values.FirstOrDefault(value =>
        string.Equals(value.Provider, _id, StringComparison.Ordinal)
        && string.Equals(value.Field, fieldId, StringComparison.Ordinal))?.Value;

    private ImmutableArray<FieldEditorViewModel> CreateFieldEditors(ImmutableArray<ProviderField> fields)
      {
        ImmutableArray<FieldEditorViewModel> editors = [
          ..fields.Select(field => new FieldEditorViewModel(field, FindShownValue(field.Id) ?? FindValue(_values, field.Id)))
        ];
        foreach (FieldEditorViewModel editor in editors)
          editor.Changed += OnFieldChanged;
        return editors;
      }

    /// <summary>The value the page shows for the field, so a Reset keeps the typed values.</summary>
    private string? FindShownValue(string fieldId) =>
      _fieldEditors.IsDefault
        ? null
        : _fieldEditors.FirstOrDefault(editor => string.Equals(editor.Id, fieldId, StringComparison.Ordinal))?.Value;

    private void ReleaseFieldEditors()
      {
        foreach (FieldEditorViewModel editor in _fieldEditors)
          {
            editor.Changed -= OnFieldChanged;
            editor.Dispose();
          }
      }

    private void AddEditor(ModelSettings? model)
      {
        ModelEditorViewModel editor = new(model);
        editor.Changed += OnModelChanged;
        _models.Add(editor);
      }

    private void Release(ModelEditorViewModel model)
      {
        model.Changed -= OnModelChanged;
        model.Dispose();
      }

    /// <summary>Asks for the saved key's deletion, which ApplyKey carries out.</summary>
    private void MarkKeyDeletePending()
      {
        // Marking deletion discards any typed key, because a typed key would otherwise win in
        // ApplyKey.
        SetProperty(ref _keyInput, "", nameof(KeyInput));
        IsKeyDeletePending = true;
        OnKeyChanged();
        // Changed is raised directly, since a pending deletion does not go through Edit and leaves
        // Error and IsChanged as they are.
        Changed?.Invoke(this, EventArgs.Empty);
      }
  }
