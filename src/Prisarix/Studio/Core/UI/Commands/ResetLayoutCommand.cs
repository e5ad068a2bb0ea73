/*
 * A component command with no target that is always supported, visible and enabled, and asks the
 * studio's main form to reset its layout.
 */
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.UI.Commands;

[Component]
sealed class ResetLayoutCommand : ICommand
{
    public bool Supported =>true;

    public bool IsVisible => true;

    public bool Enabled => true;

    public object? Target
    {
        get { return null; }
        set { }
    }

    public void Do()
    {
        Prisarix.Studio.Core.Studio.Instance.MainForm.ResetLayout();
    }
}
