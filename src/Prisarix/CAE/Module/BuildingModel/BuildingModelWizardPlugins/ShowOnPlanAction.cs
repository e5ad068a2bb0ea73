/*
 * Highlights on the plan the CAD objects that a caller maps from the clicked wizard items. Execute
 * hides the wizard and loads a net limited to types assignable to TCadObject. It passes that net
 * and the clicked TItemComposite items to the getIds delegate. The returned ids are shown in the
 * model-highlight colour from settings. An empty result shows nothing, and a null result throws.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Settings;
using Prisarix.Studio.Tree;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;

public sealed class ShowOnPlanAction<TCadObject, TItemComposite>
    where TCadObject : IAcadObject
    where TItemComposite : IItemComposite
{
    private readonly ICadShowOnPlanService _showOnPlanService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IUgoTypes _ugoTypes;
    private readonly ISettingsService _settingsService;

    /// <summary>
    /// Maps the loaded net and the clicked items to the plan ids to show; it must not return null.
    /// </summary>
    public delegate List<GlobalId> GetShowObjectIds(
        IAcadNet net, IReadOnlyList<TItemComposite> itemComposites);

    public ShowOnPlanAction(ICadShowOnPlanService showOnPlanService, IAcadNetFactory netFactory, IUgoTypes ugoTypes,
        ISettingsService settingsService)
    {
        ThrowIf.Argument.IsNull(showOnPlanService);
        ThrowIf.Argument.IsNull(netFactory);
        ThrowIf.Argument.IsNull(ugoTypes);
        ThrowIf.Argument.IsNull(settingsService);

        _showOnPlanService = showOnPlanService;
        _netFactory = netFactory;
        _ugoTypes = ugoTypes;
        _settingsService = settingsService;
    }

    public void Execute(
        MenuItemClickEventArgs e,
        IWizardExternalActionContext wizardContext,
        GetShowObjectIds getIds)
    {
        wizardContext.HideForExternalAction();

        var net = _netFactory.NewNet();
        // Only object types that are TCadObject or derive from or implement it are loaded into the
        // net.
        net.Load(typeId =>
        {
            var type = _ugoTypes.GetTypeById(typeId);
            return typeof(TCadObject).IsAssignableFrom(type);
        });

        // Null Items yields an empty array, and items that are not TItemComposite are dropped; the
        // delegate is still called with the empty array.
        var cadItemComposites = e.Items
            ?.OfType<TItemComposite>()
            .ToArray() ?? [];
        var toShow = getIds(net, cadItemComposites);
        ThrowIf.Argument.IsNull(toShow);

        // When the list is empty, the show service is not called at all.
        if (toShow.Count != 0)
        {
            // The colour is read on each call, so a changed setting applies to the next show.
            var color = _settingsService.GetColor(ColorTypes.ET_MODEL_HL_OBJECTS);
            _showOnPlanService.ShowObjects(toShow, new ShowObjectSettings { Color = color });
        }
    }
}
