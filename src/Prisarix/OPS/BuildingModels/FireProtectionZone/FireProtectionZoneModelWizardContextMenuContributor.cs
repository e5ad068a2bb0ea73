/*
 * Adds two context menu commands for fire protection zone nodes in the model wizard: show the zone
 * on the plan, and add a room picked from the plan. The constructor builds one show action and one
 * select action from injected services. Register binds menu items whose handlers pass the clicked
 * arguments and the wizard context to those actions, along with callbacks defined here. The
 * callbacks look up the contours of a zone through OpsRoomNamesByFireZoneHelper by zone type and
 * name. AddContourToZone then writes the zone onto a picked contour through
 * FireProtectionZoneManager.UpsertFireZone.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Kit.ContextMenu;
using Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Settings;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

[Component]
public sealed class FireProtectionZoneModelWizardContextMenuContributor : IModelWizardContextMenuContributor
{
    [NotNull] 
    private readonly IExistingFireProtectionZoneProvider _existingFireProtectionZoneProvider;
    [NotNull] 
    private readonly ShowOnPlanAction<IAcadContour, FireProtectionZoneViewModel> _showOnPlanAction;
    [NotNull]
    private readonly SelectFromPlanAction<IAcadContour, FireProtectionZoneViewModel> _selectFromPlanAction;

    public FireProtectionZoneModelWizardContextMenuContributor(
        [NotNull] ICadShowOnPlanService showOnPlanService,
        [NotNull] IAcadNetFactory netFactory,
        [NotNull] IUgoTypes ugoTypes,
        [NotNull] ICadSelectionService selectionService,
        [NotNull] IAcadHighlightManager highlightService,
        [NotNull] ISettingsService settingsService,
        [NotNull] IEngProjectService projectService,
        [NotNull] IWoFactory woFactory,
        [NotNull] ICwCadSelectionManager cwCadSelectionManager,
        [NotNull] IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider
    )
    {
        Guard.ThrowIf.Argument.IsNull(showOnPlanService);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);
        Guard.ThrowIf.Argument.IsNull(selectionService);
        Guard.ThrowIf.Argument.IsNull(settingsService);
        Guard.ThrowIf.Argument.IsNull(projectService);
        Guard.ThrowIf.Argument.IsNull(woFactory);
        Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager);
        Guard.ThrowIf.Argument.IsNull(existingFireProtectionZoneProvider);

        // Both actions are created once per contributor and shared by every menu invocation.
        _showOnPlanAction = new(showOnPlanService, netFactory, ugoTypes, settingsService);
        _selectFromPlanAction = new(
            netFactory, ugoTypes, selectionService, highlightService, settingsService, projectService,
            cwCadSelectionManager, woFactory
        );
        _existingFireProtectionZoneProvider = existingFireProtectionZoneProvider;
    }

    public void Register(
        [NotNull] ContextMenuManagerByType contextMenuManager,
        [NotNull] IWizardExternalActionContext wizardContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuManager);
        Guard.ThrowIf.Argument.IsNull(wizardContext);

        // The factory ignores its argument and builds the same two items each time. Each handler
        // captures the wizardContext given to this Register call.
        contextMenuManager.WithTypeHandler<FireProtectionZoneViewModel>(
            _ => [
                new(
                    "_showOnPlanFireProtectionZone",
                    CaeProjectLocalizationDictionary.ПоказатьНаПлане,
                    args => {
                        Guard.ThrowIf.Argument.IsNull(args);

                        // GetObjectIdsToShow is handed to the action, which calls it with a net
                        // and the affected view models to obtain the object ids.
                        _showOnPlanAction.Execute(args, wizardContext, GetObjectIdsToShow);
                    }
                ),
                new(
                    "_addRoomToFireProtectionZone",
                    CaeProjectLocalizationDictionary.ДобавитьПомещениеСПлана,
                    args => {
                        Guard.ThrowIf.Argument.IsNull(args);

                        // AddContourToZone is the callback that receives a contour and a zone view
                        // model. GetHighlightIdsBeforeSelect supplies ids for the selected items.
                        _selectFromPlanAction.Execute(
                            args,
                            wizardContext, 
                            AddContourToZone, 
                            GetHighlightIdsBeforeSelect
                        );
                    }
                )
            ]
        );
    }
    
    /// <summary>
    /// Takes the contours of each view model's zone and returns their AcId values. It does not
    /// deduplicate, so two view models for the same type and name list each contour twice.
    /// </summary>
    private static List<GlobalId> GetObjectIdsToShow(
        [NotNull] IAcadNet net,
        [NotNull] IReadOnlyList<FireProtectionZoneViewModel> viewModels
    )
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(viewModels);
        
        // The helper is built for each call from the net passed in, not kept between invocations.
        var fpzHelper = new OpsRoomNamesByFireZoneHelper(net);
        
        return viewModels
            .SelectMany(vm => fpzHelper.GetContoursByFireZone(vm.Zone.ZoneType, vm.Zone.ZoneName))
            .Select(c => c.AcId)
            .ToList();
    }

    private GlobalId[] GetHighlightIdsBeforeSelect(
        [NotNull] IAcadNet net,
        [NotNull] IReadOnlyList<FireProtectionZoneViewModel> items
    )
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(net);
        
        // Items are deduplicated by the (ZoneType, ZoneName) tuple before the lookup. For example,
        // zones ("A","Z1"), ("A","Z1") and ("B","Z1") give two lookups. Matching is
        // case-sensitive, and two null fields count as equal.
        var data = items
            .Select(vm => vm.Zone)
            .DistinctBy(fpz => (fpz.ZoneType, fpz.ZoneName))
            .ToList();

        var zoneHelper = new OpsRoomNamesByFireZoneHelper(net);

        return data
            .SelectMany(z => zoneHelper.GetContoursByFireZone(z.ZoneType, z.ZoneName))
            .Select(c => c.AcId)
            .ToArray();
    }
    
    private void AddContourToZone(IAcadContour contour, FireProtectionZoneViewModel vm)
    {
        Guard.ThrowIf.Argument.IsNull(contour);
        Guard.ThrowIf.Argument.IsNull(vm);
        
        // Null type or name is passed as an empty string, so the upsert never receives null for
        // either.
        var zoneType = vm.Zone.ZoneType ?? string.Empty;
        var zoneName = vm.Zone.ZoneName ?? string.Empty;
            
        FireProtectionZoneManager.UpsertFireZone(contour, zoneType, zoneName, _existingFireProtectionZoneProvider);
    }
}
