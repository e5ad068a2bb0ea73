/*
 * Adds a "select camera direction on plan" button to the property-grid menu of a security camera
 * item, and runs the picking it starts. GetToolStripItems adds the button only when the first
 * object is a camera item with a non-empty database reference. Clicking it puts the floating page
 * into action mode with SelectDirection as the callback, cancels pending CAD input and brings the
 * CAD window forward. When the page invokes SelectDirection, the camera is shown selected on the
 * plan and picking of the direction point begins.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Impl.Devices.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using OpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems
{
	public sealed class OpsSecurityCameraTreeFloatingPpItemMenu : TreeFloatingPpItemMenu
	{
		private readonly ICadShowOnPlanService _cadShowOnPlanService;
		private readonly ICwCadSelectionManager _cwCadSelectionManager;
		private readonly IEngProjectService _engProjectService;

		/// <summary>
		/// The services come from the platform container when the menu is constructed, not through
		/// constructor parameters.
		/// </summary>
		public OpsSecurityCameraTreeFloatingPpItemMenu()
		{
			_cadShowOnPlanService = Prisarix.CwPlatform.ResolveNotNull<ICadShowOnPlanService>();
			_cwCadSelectionManager = Prisarix.CwPlatform.ResolveNotNull<ICwCadSelectionManager>();
			_engProjectService = Prisarix.CwPlatform.ResolveNotNull<IEngProjectService>();
		}

		public override List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
		{
			var menuItems = base.GetToolStripItems(objs);
			// Only the first object in the list is checked. In every early-return case the base
			// menu items are returned unchanged.
			if (objs[0] is not OpsSecurityCameraTreeFloatingPpItem poItem)
				return menuItems;

			if (poItem.Object is not IOpsSecurityCamera securityCamera)
				return menuItems;

			// A camera with no database reference gets no direction button.
			if (securityCamera.IsEmptyDbRef())
				return menuItems;

			PropertyGridButtonCommandItem selectCameraDirectionOnPlanCommand = new PropertyGridButtonCommandItem("_selectDirectionOnPlan", OpsLocalization.SelectCameraDirectionOnPlan.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(),
				CAE.Images.CadGridLabel);
			selectCameraDirectionOnPlanCommand.Click += SelectCameraDirectionOnPlan;

			menuItems.Add(selectCameraDirectionOnPlanCommand);

			return menuItems;
		}


		/// <summary>
		/// This does not pick the direction itself. It arms the floating page so that its next
		/// action calls SelectDirection.
		/// </summary>
		private void SelectCameraDirectionOnPlan(object sender, PropertyGridButtonEventArg eventargs)
		{
			if (eventargs.GetFirst<TreeFloatingPpItem>() is null) return;

			CAE.TreeFloatingPropertyPage.TreeFloatingPropertyPage formLayer = (eventargs.PropertyGrid as PropertyGridView)?.ParentForm as CAE.TreeFloatingPropertyPage.TreeFloatingPropertyPage;

			if (formLayer is null)
				return;

			// IsAction is set together with the callback stored in Action.
			formLayer.ViewModel.IsAction = true;
			formLayer.ViewModel.Action = SelectDirection;

			// Pending CAD input is cancelled before the CAD window is activated.
			_cwCadSelectionManager.BreakUserInput();

			CadWindowHelper.ActivateCadWindow(_engProjectService);
		}

		private void SelectDirection(object obj)
		{
			if (obj is not OpsSecurityCameraTreeFloatingPpItem item)
				return;

			// The concrete OpsSecurityCamera is needed because
			// OpsSecurityCameraMenu.SelectDirectionPoint takes one. Any other object type ends the
			// action silently.
			OpsSecurityCamera camera = item.Object as OpsSecurityCamera;

			if (camera is null)
				return;

			List<GlobalId> acadObjects = new List<GlobalId>() { camera.AcId };

			// The camera is selected on the plan with WaitUserInput set to false.
			_cadShowOnPlanService.ShowObjects(acadObjects, new Acad.Module.ShowObjectSettings()
			{
				Select = true,
				WaitUserInput = false
			});

			// The CAD window is activated again right before direction picking starts.
			CadWindowHelper.ActivateCadWindow(_engProjectService);

			OpsSecurityCameraMenu cameraMenu = new OpsSecurityCameraMenu();
			cameraMenu.SelectDirectionPoint(camera);
		}

	}
}
