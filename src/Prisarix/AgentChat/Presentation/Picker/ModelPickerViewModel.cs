using System;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;

using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Presentation.Settings;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Picker;

/// <summary>
/// The model picker of the footer (Designs/09). It lists only the models that the configured providers offer,
/// and the model the next request will speak. A provider without any model does not appear here at all.
/// </summary>
internal sealed class ModelPickerViewModel : ViewModel
{
  private readonly ChatConfiguration _configuration;
  private readonly ChatActivity _activity;
  private readonly DpapiKeyStore _keys;
  private readonly IChatLog _log;

  private readonly RelayCommand<PickerModelViewModel> _selectModelCommand;

  private ImmutableArray<PickerProviderViewModel> _providers = [];
  private PickerProviderViewModel? _viewedProvider;
  private ImmutableArray<PickerModelViewModel> _models = [];
  private EffortViewModel? _effort;
  private bool _isProviderListOpen;
  private string? _error;

  internal ModelPickerViewModel(ChatConfiguration configuration, ChatActivity activity, DpapiKeyStore keys, IChatLog log)
  {
    ArgumentNullException.ThrowIfNull(configuration);
    ArgumentNullException.ThrowIfNull(activity);
    ArgumentNullException.ThrowIfNull(keys);
    ArgumentNullException.ThrowIfNull(log);

    _configuration = configuration;
    _activity = activity;
    _keys = keys;
    _log = log;

    ToggleProviderListCommand = new RelayCommand(() => IsProviderListOpen = !IsProviderListOpen, () => true, OnCommandFailed);
    ViewProviderCommand = new RelayCommand<PickerProviderViewModel>(ViewProvider, provider => Providers.Contains(provider), OnCommandFailed);
    _selectModelCommand = new RelayCommand<PickerModelViewModel>(SelectModel, _ => !IsChatBusy, OnCommandFailed);

    // Refresh runs before the handlers are attached, so the first lists are built without a
    // Changed event raising a second refresh mid-construction.
    Refresh();

    configuration.Changed += OnConfigurationChanged;
    activity.BusyChanged += OnBusyChanged;
  }

  /// <summary>The model the next request will speak (Designs/09).</summary>
  public ModelId Selected => _configuration.Current.SelectedModel;

  /// <summary>The providers the picker offers, each with what is still to be done about it.</summary>
  public ImmutableArray<PickerProviderViewModel> Providers
  {
    get => _providers;
    private set => SetProperty(ref _providers, value);
  }

  /// <summary>The provider whose models the picker is listing.</summary>
  public PickerProviderViewModel? ViewedProvider
  {
    get => _viewedProvider;
    private set => SetProperty(ref _viewedProvider, value);
  }

  /// <summary>Whether the picker is showing its list of providers alongside the models.</summary>
  public bool IsProviderListOpen
  {
    get => _isProviderListOpen;
    private set => SetProperty(ref _isProviderListOpen, value);
  }

  /// <summary>The models the viewed provider offers (Designs/09).</summary>
  public ImmutableArray<PickerModelViewModel> Models
  {
    get => _models;
    private set => SetProperty(ref _models, value);
  }

  /// <summary>The effort strip belonging to the chosen model (Designs/09), or null for a model that has none. It appears per model only, never per provider.</summary>
  public EffortViewModel? Effort
  {
    get => _effort;
    private set => SetProperty(ref _effort, value);
  }

  /// <summary>Whether the chat is busy; while it is, the chosen model and effort stay unchanged.</summary>
  internal bool IsChatBusy => _activity.IsBusy;

  /// <summary>The alert the picker shows for the last failed save or command.</summary>
  public string? Error
  {
    get => _error;
    private set => SetProperty(ref _error, value);
  }

  /// <summary>Opens and closes the providers the picker lists.</summary>
  public ICommand ToggleProviderListCommand { get; }

  /// <summary>Lists a provider's models alongside the providers.</summary>
  public ICommand ViewProviderCommand { get; }

  /// <summary>Chooses the model an entry of the picker stands for. A click while a turn runs does nothing: the model does not change in the middle of one.</summary>
  public ICommand SelectModelCommand => _selectModelCommand;

  /// <summary>
  /// Shows what the picker is opening with (Designs/09): the provider that delivers the chosen model and its models.
  /// Called when the panel opens.
  /// </summary>
  public void Open()
  {
    IsProviderListOpen = false;
    Error = null;
    ShowProvider(FindProvider(Selected.Provider) ?? Providers.FirstOrDefault());
  }

  /// <summary>
  /// Rebuilds the provider list only when an id or mark differs, so unchanged entries keep their
  /// view state; then it reselects the viewed provider and effort strip.
  /// </summary>
  internal void Refresh()
  {
    var settings = _configuration.Current;

    ImmutableArray<(string Id, string? Mark)> providers =
      [.. settings.Providers.Where(provider => !provider.Models.IsEmpty).Select(provider => (provider.Id, Mark: FindMark(settings, provider)))];

    // Compares (Id, Mark) pairs in order; a reordering or a changed mark alone is enough to
    // replace every entry.
    if (!providers.SequenceEqual(Providers.Select(provider => (provider.Id, provider.Mark))))
    {
      // The old entries are disposed only after Providers points at the new ones, so the view
      // never holds a disposed entry.
      var replaced = Providers;

      Providers = [.. providers.Select(provider => new PickerProviderViewModel(provider.Id, provider.Mark))];

      foreach (var provider in replaced)
      {
        provider.Dispose();
      }
    }

    // Keeps the provider the user was browsing if it still exists, else falls back to the selected
    // model's provider, else the first; null when no provider has a model.
    ShowProvider(FindProvider(ViewedProvider?.Id) ?? FindProvider(settings.SelectedModel.Provider) ?? Providers.FirstOrDefault());

    UpdateEffort();

    // Selected reads straight from the settings, so it has no setter to raise this; it is raised
    // here by hand.
    OnPropertyChanged(nameof(Selected));
  }

  protected override void FreeManagedResources()
  {
    _configuration.Changed -= OnConfigurationChanged;
    _activity.BusyChanged -= OnBusyChanged;

    // Providers, Models and the effort strip are owned here; nothing else disposes them.
    foreach (var provider in Providers)
    {
      provider.Dispose();
    }

    foreach (var model in Models)
    {
      model.Dispose();
    }

    if (Effort is not null)
    {
      // Unhooked before disposing so a late Chosen cannot save through a dead strip.
      Effort.Chosen -= OnEffortChosen;

      Effort.Dispose();
    }
  }

  /// <summary>Why a provider the picker lists still cannot speak for itself (Designs/09): a key the provider does not hold first, then missing settings.</summary>
  private string? FindMark(ChatSettings settings, ProviderSettings provider)
  {
    var readiness = ProviderReadiness.Of(provider, settings, _keys);

    // A missing key takes precedence over missing settings, so a provider lacking both shows only
    // the key mark.
    if (readiness.NeedsKey) return Strings.ProviderNeedsKey;

    return readiness.MissingFields.IsEmpty ? null : Strings.ProviderNotConnected;
  }

  private PickerProviderViewModel? FindProvider(string? providerId)
    => Providers.FirstOrDefault(provider => string.Equals(provider.Id, providerId, StringComparison.Ordinal));

  private void ShowProvider(PickerProviderViewModel? provider)
  {
    ViewedProvider = provider;

    foreach (var entry in Providers)
    {
      // Reference equality: only the instance passed in is marked viewed, so a null provider
      // clears every mark.
      entry.IsViewed = entry == provider;
    }

    var settings = _configuration.Current;

    // A provider entry may outlive its settings until the next refresh; a null lookup yields an
    // empty model list.
    var configured = provider is null ? null : settings.FindProvider(provider.Id);

    ImmutableArray<(ModelId Model, bool SeesImages)> models =
      configured is null ? [] : [.. configured.Models.Select(model => (new ModelId(configured.Id, model.Id), model.Images))];

    if (!models.SequenceEqual(Models.Select(model => (model.Model, model.SeesImages))))
    {
      var replaced = Models;

      Models = [.. models.Select(model => new PickerModelViewModel(model.Model, model.SeesImages))];

      foreach (var model in replaced)
      {
        model.Dispose();
      }
    }

    foreach (var entry in Models)
    {
      // Runs even when the list was kept, because the saved selection can change without the
      // models changing.
      entry.IsSelected = entry.Model.Equals(settings.SelectedModel);
    }
  }

  /// <summary>Shows the effort strip of the chosen model, or none if it has no levels; the strip exists only per model.</summary>
  private void UpdateEffort()
  {
    var settings = _configuration.Current;

    var model = settings.SelectedModel;

    var levels = settings.FindModel(model)?.Efforts ?? [];

    if (levels.IsEmpty)
    {
      ReplaceEffort(null);

      return;
    }

    // IndexOf gives -1 when no effort is saved or the saved one is no longer a level; the strip
    // then shows the first level.
    var selected = Math.Max(levels.IndexOf(settings.FindEffort(model) ?? ""), 0);

    // The same model with the same levels reuses the strip and only moves its choice, so its
    // Chosen subscription and view stay intact.
    if (Effort is { } strip && strip.Model.Equals(model) && strip.Levels.SequenceEqual(levels, StringComparer.Ordinal))
    {
      strip.Show(selected);

      return;
    }

    ReplaceEffort(new EffortViewModel(model, levels, selected));
  }

  private void ReplaceEffort(EffortViewModel? effort)
  {
    var previous = Effort;

    // The new strip is hooked before it is published, and the old one unhooked and disposed only
    // afterwards.
    if (effort is not null) effort.Chosen += OnEffortChosen;

    Effort = effort;

    if (previous is not null)
    {
      previous.Chosen -= OnEffortChosen;

      previous.Dispose();
    }
  }

  private void ViewProvider(PickerProviderViewModel provider)
  {
    IsProviderListOpen = false;

    ShowProvider(provider);
  }

  /// <summary>Saves the chosen model.</summary>
  private void SelectModel(PickerModelViewModel model)
  {
    var settings = _configuration.Current;

    // Choosing the selected model again saves nothing and leaves any earlier error in place.
    if (model.Model.Equals(settings.SelectedModel)) return;

    Error = null;

    try
    {
      // Save is expected to raise Changed, which refreshes the picker; no list is updated here
      // directly.
      _configuration.Save(settings.WithSelectedModel(model.Model));
    }
    catch (Exception exception) when (SettingsViewModel.IsSaveFailure(exception))
    {
      _log.Write($"The model was not chosen: {exception.Message}");

      Error = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ModelChoiceFailed, exception.Message);
    }
  }

  /// <summary>Saves the chosen level of the strip's own model. While the chat is busy, the strip goes back to the saved level.</summary>
  private void OnEffortChosen(object? sender, EventArgs _)
  {
    if (sender is not EffortViewModel strip) return;

    // The strip has already moved to the new level, so UpdateEffort puts it back on the saved one.
    if (IsChatBusy)
    {
      Error = Strings.SaveWhenIdle;

      UpdateEffort();

      return;
    }

    Error = null;

    try
    {
      // Saves the level for the strip's own model, not for whatever model is selected now.
      _configuration.Save(_configuration.Current.WithEffortChoice(new EffortChoice(strip.Model.Provider, strip.Model.Model, strip.Level)));
    }
    catch (Exception exception) when (SettingsViewModel.IsSaveFailure(exception))
    {
      _log.Write($"The effort was not chosen: {exception.Message}");

      Error = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.EffortChoiceFailed, exception.Message);

      // After a failed save the strip goes back to the level still stored.
      UpdateEffort();
    }
  }

  /// <summary>Raised when the settings of this installation change; a provider or a model added to or removed from them appears or disappears here as well.</summary>
  private void OnConfigurationChanged(object? sender, EventArgs _) => Refresh();

  /// <summary>Raised when the activity changes; the model does not change in the middle of a turn.</summary>
  private void OnBusyChanged(object? sender, EventArgs _)
  {
    OnPropertyChanged(nameof(IsChatBusy));

    // Only model selection depends on busy; effort is guarded inside OnEffortChosen.
    _selectModelCommand.RaiseCanExecuteChanged();
  }

  private void OnCommandFailed(Exception exception)
  {
    _log.Write($"The model picker command failed: {exception}");

    Error = Strings.UnexpectedError;
  }
}
