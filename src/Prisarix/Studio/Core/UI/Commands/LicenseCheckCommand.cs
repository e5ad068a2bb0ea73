/*
 * A studio command whose Do hands off to a private check method; it keeps the visibility and
 * enablement it inherits.
 */
using Prisarix.Platform.PlatformIfaces;


namespace Prisarix.Studio.Core.UI.Commands;

sealed class LicenseCheckCommand : StudioCommand
{
    public LicenseCheckCommand(IMessageBox messageBox)
        : base(messageBox)
    { }

    public override void Do()
    {
        CheckWithWindow();
    }

    private void CheckWithWindow()
    {
    }
}
