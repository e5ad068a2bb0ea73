/*
 * Finds every notifier in the drawing and shows them in a floating tree property window. A new net
 * is loaded with only the nodes whose type id resolves to a type that implements IOpsNotifier.
 * Those nodes are then read back as notifiers. If none are found, a localized message goes to the
 * CAD console and no window opens.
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
	public sealed class NotifiersFloatingWindowService : INotifiersFloatingWindowService
	{
		private readonly IUgoTypes _ugoTypes;
		private readonly ITreeFloatingWindowService _treeFloatingWindowService;
		private readonly IAcadHighlightManager _acadServicesHighlightService;
		private readonly IAcadNetFactory _netFactory;

		public NotifiersFloatingWindowService(IUgoTypes ugoTypes, ITreeFloatingWindowService treeFloatingWindowService,
			IAcadHighlightManager acadServicesHighlightService, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory);
			Guard.ThrowIf.Argument.IsNull(ugoTypes);
			Guard.ThrowIf.Argument.IsNull(treeFloatingWindowService);
			Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService);

			_ugoTypes = ugoTypes;
			_treeFloatingWindowService = treeFloatingWindowService;
			_acadServicesHighlightService = acadServicesHighlightService;
			_netFactory = netFactory;
		}

		public void ShowNotifiersFloatingWindow()
		{
			// A new net is made on each call, so every window gets its own snapshot of the
			// drawing.
			IAcadNet acadNet = _netFactory.NewNet();
			// The filter works on type ids. The UGO type registry maps each id to a type, and only
			// ids whose type is assignable to IOpsNotifier are loaded.
			acadNet.Load(typeId => typeof(Interfaces.OpsDeviceShells.IOpsNotifier).IsAssignableFrom(_ugoTypes.GetTypeById(typeId)));

			System.Collections.Generic.IReadOnlyList<Interfaces.OpsDeviceShells.IOpsNotifier> notifiers = acadNet.GetNodes<Interfaces.OpsDeviceShells.IOpsNotifier>();
			if (!notifiers.Any())
			{
				_acadServicesHighlightService.AcadConsolePrint(
					OpsCoreLocalizationDictionary._233_NOT_FOUND_ANY_NOTIFIERS.GetLocalizedString<OpsCoreLocalizationDictionary>());
				return;
			}

			// The loaded net is passed with the nodes, so the window works on the same net the
			// notifiers came from.
			_treeFloatingWindowService.ShowFloatingPpWindow(acadNet, notifiers, ObjectLibOpsLocalizationDictionary._207_NOTIFIERS.GetLocalizedString<ObjectLibOpsLocalizationDictionary>());
		}

	}
}
