/*
 * When activated, checks the license and shows the license status window if the product is not
 * activated. If the user clicks activate in that window, the service waits for startup to end and
 * then sends the quit command to the CAD command line, closing the application.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Controls.UI.NotActivatedWindow;
using Prisarix.ModuleBase;
using Prisarix.Platform.Licensing;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.Module
{
	[Prisarix.Utils.Component]
	public class LicenseStatusCheckerService : CwComponent
	{
		private readonly ILicenseService             _licenseService;
		private readonly ILicenseStatusWindowService _licenseStatusWindowService;
		private readonly IAcadCmdService            _acadCmdService;

		public LicenseStatusCheckerService(ILicenseService licenseService, ILicenseStatusWindowService licenseStatusWindowService, Prisarix.Acad.Interop.NativeComponent.IAcadCmdService? acadCmdService)
		{
			Guard.ThrowIf.Argument.IsNull(acadCmdService);
			Guard.ThrowIf.Argument.IsNull(licenseStatusWindowService);
			Guard.ThrowIf.Argument.IsNull(licenseService);
			_licenseService             = licenseService;
			_licenseStatusWindowService = licenseStatusWindowService;
			_acadCmdService            = acadCmdService;
		}

		public override void Activate()
		{
			// Any license value other than NotActivated shows nothing and subscribes to nothing.
			if (_licenseService.CheckLicense() == LicenseValue.NotActivated)
			{
				_licenseStatusWindowService.ActivateClicked += OnActivateClicked;
				_licenseStatusWindowService.ShowWindow();
			}
		}

		private void OnActivateClicked(object sender, EventArgs e)
		{
			// Quitting is deferred until startup has ended, not done at the moment of the click.
			Startup.StartUpEnded += CloseEvviVelActivating;
		}

		/// <summary>
		/// The leading underscore asks for the command by its language-independent name, and the
		/// newline submits it.
		/// </summary>
		private void CloseEvviVelActivating(object sender, EventArgs e) => _acadCmdService.SendStringToExecute("_QUIT\n");
	}
}
