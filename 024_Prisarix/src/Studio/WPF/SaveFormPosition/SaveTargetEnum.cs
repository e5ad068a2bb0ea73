namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// Selects whether a whole form or a single control is the target of saving.
/// </summary>
public enum SaveTargetEnum
{
  Form,
  Control,

  /// <summary>
  /// A control kept in a file of its own name, apart from the window it is in (a tab of a floating page).
  /// </summary>
  ExternalStore
}
