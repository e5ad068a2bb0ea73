namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>The page shown in the settings window's right pane.</summary>
internal abstract class SettingsPageViewModel
    : ViewModel
  {
    /// <summary>The window title the page gives while it is shown.</summary>
    public abstract string Title
      {
        get;
      }

    /// <summary>
    /// Only derived pages can be created, and each supplies its own Title.
    /// </summary>
    protected SettingsPageViewModel()
      {
      }
  }
