using System.Collections.Immutable;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>One group of setting rows in the settings tree.</summary>
internal sealed class SettingsGroupViewModel
    : ViewModel
  {
    /// <summary>Creates a group, which owns its settings and disposes them.</summary>
    public SettingsGroupViewModel(string title, ImmutableArray<SettingViewModel> settings)
      {
        Guard.ThrowIf.Argument.IsNull(title, nameof(title));
        Guard.ThrowIf.Argument.IsStructNotInitialized(!settings.IsDefault, nameof(settings));
        Title = title;
        Settings = settings;
      }

    /// <summary>The title the tree shows above the rows.</summary>
    public string Title
      {
        get;
      }

    /// <summary>The rows of the group, in display order.</summary>
    public ImmutableArray<SettingViewModel> Settings
      {
        get;
      }

    /// <summary>
    /// The group owns its rows, so disposing it disposes every setting it holds.
    /// </summary>
    protected override void FreeManagedResources()
      {
        foreach (SettingViewModel setting in Settings)
          setting.Dispose();
      }
  }
