/*
 * Finds every security camera in the drawing and shows them in a floating tree property window. It
 * follows the same steps as the notifier window. A new net is loaded through a type-id filter for
 * IOpsSecurityCamera, and the matching nodes are read from it. Either a localized "none found"
 * console message is printed, or the net and cameras go to the tree window service under a
 * localized title.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.TreeFloatingPpServices
{
	[Component]
	public sealed class VideoObservationFloatingWindowService : IVideoObservationFloatingWindowService
	{
		private readonly ITreeFloatingWindowService _treeFloatingWindowService;
		private readonly IUgoTypes _ugoTypes;
		private readonly IAcadHighlightManager _acadServicesHighlightService;
		private readonly IAcadNetFactory _netFactory;

		public VideoObservationFloatingWindowService(ITreeFloatingWindowService treeFloatingWindowService, IUgoTypes ugoTypes,
			IAcadHighlightManager acadServicesHighlightService, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory);
			Guard.ThrowIf.Argument.IsNull(treeFloatingWindowService);
			Guard.ThrowIf.Argument.IsNull(ugoTypes);
			Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService);

			_treeFloatingWindowService = treeFloatingWindowService;
			_ugoTypes = ugoTypes;
			_acadServicesHighlightService = acadServicesHighlightService;
			_netFactory = netFactory;
		}

		public void ShowVideoObservationFloatingWindow()
		{
			// Each call builds and loads its own net instead of reusing an earlier one.
			IAcadNet acadNet = _netFactory.NewNet();
			// Only ids whose registered type implements IOpsSecurityCamera are loaded, so GetNodes
			// below sees cameras only.
			acadNet.Load(typeId => typeof(Interfaces.OpsDeviceShells.VideoSurveillance.IOpsSecurityCamera).IsAssignableFrom(_ugoTypes.GetTypeById(typeId)));

			System.Collections.Generic.IReadOnlyList<Interfaces.OpsDeviceShells.VideoSurveillance.IOpsSecurityCamera> securityCameras =
				acadNet.GetNodes<Interfaces.OpsDeviceShells.VideoSurveillance.IOpsSecurityCamera>();
			// When nothing is found, the window service is never called.
			if (!securityCameras.Any())
			{
				_acadServicesHighlightService.AcadConsolePrint(
					OpsCoreLocalizationDictionary._232_NOT_FOUND_ANY_SECURITY_CAMERA.GetLocalizedString<OpsCoreLocalizationDictionary>());
				return;
			}

			// The window receives both the net and the camera nodes taken from it.
			_treeFloatingWindowService.ShowFloatingPpWindow(acadNet, securityCameras, ObjectLibOpsLocalizationDictionary._318_SECURITY_CAMERAS.GetLocalizedString<ObjectLibOpsLocalizationDictionary>());
		}

	}
}
