/*
 * Shows the equipment selection dialog for a set of calculation networks and reports what the user
 * asked for next. Each network is wrapped as an input holding the device nodes the factory builds
 * for it. The dialog is shown modally over the CAD window, possibly several times. Afterwards
 * every device left marked as changed is passed to the after-calculation updater. The result
 * carries whether to open the network window, whether to recalculate, and the name of the selected
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Guard;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling
{
	[Component]
	internal sealed class HeatingSelectEquipmentShower : IHeatingSelectEquipmentShower
	{
		private readonly IHeatingSelectEquipmentFactory _selectEquipmentFactory;
		private readonly IEngProjectService _engProjectService;
		private readonly IDialogStack _dialogStack;
		private readonly ICwCadDocService _servicesDocuments;
		private readonly IAcadWoLinker _servicesLinkService;


		public HeatingSelectEquipmentShower(IHeatingSelectEquipmentFactory selectEquipmentFactory,
			IEngProjectService engProjectService, IDialogStack dialogStack, ICwCadDocService servicesDocuments,
			IAcadWoLinker servicesLinkService)
		{
			Guard.ThrowIf.Argument.IsNull(servicesDocuments, "servicesDocuments");
			Guard.ThrowIf.Argument.IsNull(servicesLinkService, "servicesLinkService");
			Guard.ThrowIf.Argument.IsNull(dialogStack, "dialogStack");
			Guard.ThrowIf.Argument.IsNull(selectEquipmentFactory, "selectEquipmentFactory");
			Guard.ThrowIf.Argument.IsNull(engProjectService, "engProjectService");

			this._selectEquipmentFactory = selectEquipmentFactory;
			this._engProjectService = engProjectService;
			this._dialogStack = dialogStack;
			this._servicesDocuments = servicesDocuments;
			this._servicesLinkService = servicesLinkService;
		}

		#region Implementation of IHeatingSelectEquipmentShower


		public HeatingSelectEquipmentShowerResults ShowSelectEquipmentForm(List<IHeatingCalcNetwork> nets, string selectedNetwork)
		{
			var calcDeviceCollectors = GroupDevices( nets, this._selectEquipmentFactory );
			var viewModel = new SelectEquipmentViewModel(calcDeviceCollectors, selectedNetwork);
			var selectEquipmentForm = new SelectEquipmentForm(viewModel);
			// Only sets the native owner so the WPF form sits over the CAD main window; the helper
			// object itself is not kept.
			new WindowInteropHelper(selectEquipmentForm) { Owner = this._engProjectService.GetCadWindowHandle() };
			// The form is reopened while the view model asks to show again, unless it asks for the
			// network window; both flags are cleared before each showing so a stale value cannot
			// cause another loop.
			do
			{
				viewModel.ShowAgain = false;
				viewModel.ShowNetWindow = false;
				selectEquipmentForm.ShowDialogOnOwner(this._dialogStack);
			} while (viewModel.ShowAgain&&!viewModel.ShowNetWindow);
			selectEquipmentForm.Close();

			// Runs after the form is closed, so owners edited through the dialog are refreshed;
			// devices that are not IHtNeedUpdateAfterCalcObject, or whose IsChanged is false, are
			// skipped.
			HtAfterCalcObjectsUpdater.UpdateCalcDevices(
				calcDeviceCollectors
					.SelectMany(col => col.DeviceGroups)
					.SelectMany(group => group.Devices.OfType<IHtNeedUpdateAfterCalcObject>())
					.Where(dev=>dev.IsChanged)
					.ToList(), this._servicesDocuments, this._engProjectService, this._servicesLinkService, false );

			// With no selected input the network name is null.
			return new HeatingSelectEquipmentShowerResults(viewModel.ShowNetWindow, viewModel.Recalc, viewModel.SelectedInput == null ? null : viewModel.SelectedInput.Input.InputName);
		}

		#endregion

		private static List<CalcDeviceCollector> GroupDevices( IEnumerable<IHeatingCalcNetwork> nets, IHeatingSelectEquipmentFactory selectEquipmentFactory )
		{
			var calcDeviceCollectors = new List<CalcDeviceCollector>();
			foreach ( var net in nets )
			{
				var input = new HeatingInputSelectEquipment( net );
				var collector = new CalcDeviceCollector( input );
				// Model objects without a registered creator map to null and are dropped, so a
				// network can contribute an empty collector.
				collector.AddDeviceRange( net.ModelObjects.Select( selectEquipmentFactory.GenerateSelectEquipment ).Where( obj => obj != null ) );
				calcDeviceCollectors.Add( collector );
			}
			return calcDeviceCollectors;
		}
	}
}

namespace Prisarix.Heating.Nets.Calc
{
	public sealed class HeatingSelectEquipmentShowerResults
	{
		public HeatingSelectEquipmentShowerResults( bool showNet, bool recalculate, string selectedNetItem)
		{
			this.ShowNet = showNet;
			this.Recalculate = recalculate;
			this.SelectedNetwork = selectedNetItem;
		}

		public bool ShowNet
		{
			get;
			private set;
		}
		public bool Recalculate
		{
			get;
			private set;
		}
		public string SelectedNetwork
		{
			get;
			private set;
		}
	}
}
