/*
 * Adds a "show on plan" context-menu command to fire alarm control zone nodes in the building
 * model wizard. The constructor builds a single ShowOnPlanAction, and every command this
 * contributor registers reuses it. Register attaches a handler for FireAlarmControlZoneViewModel
 * items. The handler's command passes the menu args, the wizard context and GetObjectIdsToShow to
 * that action. GetObjectIdsToShow turns the selected zone view models into the ids of the room
 * contours that belong to those zones.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.ContextMenu;
using Prisarix.OPS.BuildingModels.FireAlarmControlZone.ViewModels;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.UI;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

[Component]
public sealed class FireAlarmControlZoneModelWizardContextMenuContributor : IModelWizardContextMenuContributor
{
	public FireAlarmControlZoneModelWizardContextMenuContributor([JetBrains.Annotations.NotNull] ICadShowOnPlanService showOnPlanService, [JetBrains.Annotations.NotNull] IAcadNetFactory netFactory,
		[JetBrains.Annotations.NotNull] IUgoTypes ugoTypes, [JetBrains.Annotations.NotNull] Prisarix.Settings.ISettingsService settingsService)
	{
		Guard.ThrowIf.Argument.IsNull(showOnPlanService);
		Guard.ThrowIf.Argument.IsNull(netFactory);
		Guard.ThrowIf.Argument.IsNull(ugoTypes);
		// Built once here, so any menu opened after Register shares the same action instance.
		_showOnPlanAction = new ShowOnPlanAction<IRoomContour, FireAlarmControlZoneViewModel>(showOnPlanService, netFactory, ugoTypes, settingsService);
	}

	public void Register(ContextMenuManagerByType contextMenuManager, IWizardExternalActionContext wizardContext)
	{
		Guard.ThrowIf.Argument.IsNull(contextMenuManager);
		Guard.ThrowIf.Argument.IsNull(wizardContext);

		contextMenuManager.WithTypeHandler<FireAlarmControlZoneViewModel>(_ =>
		[
			new Studio.Tree.ContextMenuCommandItem("_showOnPlanFireAlarmProtectionZone", CaeProjectLocalizationDictionary.Отоброзить_на_изображении, args =>
			{
				Guard.ThrowIf.Argument.IsNull(args);
				_showOnPlanAction.Execute(args, wizardContext,
					new ShowOnPlanAction<IRoomContour, FireAlarmControlZoneViewModel>.GetShowObjectIds(GetObjectIdsToShow));
			})
		]);
	}

	private static List<GlobalId> GetObjectIdsToShow(IAcadNet net, IReadOnlyList<FireAlarmControlZoneViewModel> viewModels)
	{
		Guard.ThrowIf.Argument.IsNull(net);
		Guard.ThrowIf.Argument.IsNull(viewModels);
		// Duplicate names among the selected zones collapse in the set, and each membership test
		// is a hash lookup.
		var zones = viewModels.Select(vm => vm.Zone.ZoneName).ToHashSet();
		// Rooms with no OPS extension are skipped. A room in several selected zones is listed
		// once, because Any stops at the first match. An empty selection returns an empty list.
		return net.GetNodes<IRoomContour>()
			.Select(r => (Contour: r, Ops: r.GetExtension<OpsRoomExtension>()))
			.Where(c => c.Ops != null)
			.Where(c => c.Ops.AllRoomFireZones.Any(faz => zones.Contains(faz.FireZoneName)))
			.Select(c => c.Contour.AcId)
			.ToList();
	}

	private readonly ShowOnPlanAction<IRoomContour, FireAlarmControlZoneViewModel> _showOnPlanAction;
}
