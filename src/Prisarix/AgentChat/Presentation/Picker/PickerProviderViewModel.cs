using System;

namespace Prisarix.AgentChat.Presentation.Picker;

/// <summary>
/// A provider of the picker list (Designs/09). Only a configured provider with a model is one: a provider without
/// any does not appear here at all (Designs/09).
/// </summary>
internal sealed class PickerProviderViewModel : ViewModel
{
  private bool _isViewed;

  internal PickerProviderViewModel(string id, string? mark)
  {
    ArgumentNullException.ThrowIfNull(id, nameof(id));

    Id = id;
    Mark = mark;
  }

  /// <summary>The configured provider this entry stands for.</summary>
  public string Id { get; }

  /// <summary>
  /// Why the provider still could not speak for itself (Designs/09), or null when it could.
  /// </summary>
  public string? Mark { get; }

  /// <summary>Whether the models the model list shows are the ones of this provider.</summary>
  public bool IsViewed
  {
    get => _isViewed;
    internal set => SetProperty(ref _isViewed, value);
  }
}
