namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// What a <see cref="SaveFormPositionControl"/> keeps between runs.
/// </summary>
public enum Target
{
  /// <summary>
  /// The place, size and state of the window, and the splitters and settings of its content.
  /// </summary>
  WholeForm,

  /// <summary>
  /// Only the splitters and settings of the target element; the window is left where it is.
  /// </summary>
  Content
}
