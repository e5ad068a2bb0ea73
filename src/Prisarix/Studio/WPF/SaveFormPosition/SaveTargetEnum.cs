namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// Selects whether a whole form or a single control is the target of saving.
/// </summary>
public enum SaveTargetEnum
{
  Form,
  Control,

  /// <summary>
  /// A control whose layout is kept under a name of its own, apart from the form it is in (a tab
  /// of a property grid, say).
  /// </summary>
  ExternalStore
}
