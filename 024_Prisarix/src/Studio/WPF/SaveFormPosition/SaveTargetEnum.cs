namespace Prisarix.Studio.WPF.SaveFormPosition;

/// <summary>
/// Selects whether a whole form or a single control is the target of saving.
/// </summary>
public enum SaveTargetEnum
{
  Form,
  Control
}
