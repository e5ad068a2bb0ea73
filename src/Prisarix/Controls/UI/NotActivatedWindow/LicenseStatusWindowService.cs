using System;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Controls.UI.NotActivatedWindow
{
    /// <summary>
    /// Shows the licence-status window (<see cref="NotActivatedForm"/>) for the running product, and raises
    /// <see cref="ActivateClicked"/> when the user chooses to activate. Silent runs show no window.
    /// </summary>
    [Component]
    public sealed class LicenseStatusWindowService : ILicenseStatusWindowService
    {
        private readonly IApplicationInformation _applicationInformation;

        public LicenseStatusWindowService(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _applicationInformation = applicationInformation;
        }

        public event EventHandler ActivateClicked;

        /// <summary>
        /// The window is not modal: the program's start goes on while it is open. Choosing to activate raises
        /// <see cref="ActivateClicked"/> once the window closes.
        /// </summary>
        public void ShowWindow()
        {
            if (CwPlatform.Silent)
            {
                return;
            }

            var form = new NotActivatedForm(_applicationInformation.ApplicationName);
            form.FormClosed += (_, _) =>
            {
                if (form.ActivateChosen)
                {
                    ActivateClicked?.Invoke(this, EventArgs.Empty);
                }

                form.Dispose();
            };
            form.Show();
        }
    }
}
