/*
 * Shows a license-status window and raises ActivateClicked for its subscribers.
 */
using System;

namespace Prisarix.Controls.UI.NotActivatedWindow
{
    public interface ILicenseStatusWindowService
    {
        event EventHandler ActivateClicked;
        void ShowWindow();
    }
}
