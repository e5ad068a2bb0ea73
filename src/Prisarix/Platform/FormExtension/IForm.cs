namespace Prisarix.Platform.FormExtension;

/// <summary>
/// A top-level window of the program: a control that stands on its own, not inside another
/// control.
/// </summary>
public interface IForm : IControl
{
}
