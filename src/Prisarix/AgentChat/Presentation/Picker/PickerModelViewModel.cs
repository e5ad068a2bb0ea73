using System;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Picker;

/// <summary>
/// A model of the picker (Designs/09). Only a model of a configured provider is ever one.
/// </summary>
internal sealed class PickerModelViewModel : ViewModel
{
  private bool _isSelected;

  /// <summary>
  /// Name and SeesImages never change; a model whose image flag changes gets a new entry.
  /// </summary>
  internal PickerModelViewModel(ModelId model, bool seesImages)
  {
    ArgumentNullException.ThrowIfNull(model);

    Model = model;
    SeesImages = seesImages;
  }

  /// <summary>The model name the picker shows; the provider is the entry above it.</summary>
  public string Name => Model.Model;

  /// <summary>The model this entry stands for and the request chooses.</summary>
  internal ModelId Model { get; }

  /// <summary>Whether the model accepts images (Designs/10).</summary>
  public bool SeesImages { get; }

  /// <summary>Whether the model of this entry is the one the settings name for the next request.</summary>
  public bool IsSelected
  {
    get => _isSelected;
    internal set => SetProperty(ref _isSelected, value);
  }
}
