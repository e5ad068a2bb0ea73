/*
 * Lets the user pick CAD objects on a plan and applies a caller-supplied handler to each pair of
 * picked object and clicked wizard item. Execute hides the wizard, loads a net limited to types
 * assignable to TCadObject and gathers the clicked TItemComposite items. It then asks
 * GetSelectedIds for the user's picks. If a highlight delegate is given, GetSelectedIds first
 * opens the paper of the objects already bound to those items, zooms to them and highlights them
 * before prompting. The highlight is cleared in a finally block whether the prompt returns or
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Studio.Tree;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;

public sealed class SelectFromPlanAction<TCadObject, TItemComposite>
    where TCadObject : class, IAcadObject
    where TItemComposite : class, IItemComposite
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IUgoTypes _ugoTypes;
    private readonly ICadSelectionService _selectionService;
    private readonly IAcadHighlightManager _highlightService;
    private readonly ISettingsService _settingsService;
    private readonly IEngProjectService _projectService;
    private readonly ICwCadSelectionManager _cwCadSelectionManager;
    private readonly IWoFactory _woFactory;

    public SelectFromPlanAction(
        IAcadNetFactory netFactory,
        IUgoTypes ugoTypes,
        ICadSelectionService selectionService,
        IAcadHighlightManager highlightService,
        ISettingsService settingsService,
        IEngProjectService projectService,
        ICwCadSelectionManager cwCadSelectionManager,
        IWoFactory woFactory)
    {
        ThrowIf.Argument.IsNull(netFactory);
        ThrowIf.Argument.IsNull(ugoTypes);
        ThrowIf.Argument.IsNull(selectionService);
        ThrowIf.Argument.IsNull(highlightService);
        ThrowIf.Argument.IsNull(settingsService);
        ThrowIf.Argument.IsNull(projectService);
        ThrowIf.Argument.IsNull(cwCadSelectionManager);
        ThrowIf.Argument.IsNull(woFactory);

        _netFactory = netFactory;
        _ugoTypes = ugoTypes;
        _selectionService = selectionService;
        _highlightService = highlightService;
        _settingsService = settingsService;
        _projectService = projectService;
        _cwCadSelectionManager = cwCadSelectionManager;
        _woFactory = woFactory;
    }

    /// <summary>
    /// Called once for every combination of an opened selected object and a clicked item.
    /// </summary>
    public delegate void ItemHandler(TCadObject obj, TItemComposite item);
    /// <summary>
    /// Returns the ids to highlight before the selection prompt; a null result makes GetSelectedIds
    /// throw.
    /// </summary>
    public delegate GlobalId[] HighlightHandler(IAcadNet net, IReadOnlyList<TItemComposite> items);

    public void Execute(MenuItemClickEventArgs e, IWizardExternalActionContext wizardContext,
        ItemHandler itemHandler, HighlightHandler? getHighlightIdsBeforeSelect = null)
    {
        wizardContext.HideForExternalAction();

        IAcadNet net = _netFactory.NewNet();

        // The type filter keeps only objects whose type is TCadObject or derives from or
        // implements it.
        net.Load(typeId =>
        {
            Type type = _ugoTypes.GetTypeById(typeId);
            return typeof(TCadObject).IsAssignableFrom(type);
        });

        // Null Items gives an empty list, and items of other types are dropped; with no items the
        // prompt still runs but the handler is never called.
        var cadItems = e.Items
            ?.OfType<TItemComposite>()
            .ToList() ?? [];
        var selectedIds = GetSelectedIds(net, cadItems, getHighlightIdsBeforeSelect);

        // Ids that cannot be opened as TCadObject are skipped; for example, 2 opened objects and 3
        // items give 6 handler calls.
        foreach (var id in selectedIds)
        {
            if (net.TryOpenObjectAs<TCadObject>(id, out var obj))
            {
                foreach (var item in cadItems)
                {
                    itemHandler(obj, item);
                }
            }
        }
    }

    private IReadOnlyList<GlobalId> GetSelectedIds(
        IAcadNet net,
        IReadOnlyList<TItemComposite> items,
        HighlightHandler? getHighlightIdsBeforeSelect)
    {
        // The finally block runs UnhighlightObjects even when the highlight delegate, the zoom or
        // the selection throws.
        try
        {
            if (getHighlightIdsBeforeSelect is not null)
            {
                var alreadyHighlightedIds = getHighlightIdsBeforeSelect(net, items);
                ThrowIf.Variable.IsNull(alreadyHighlightedIds, nameof(getHighlightIdsBeforeSelect));
                
                // Zooming runs before highlighting, so the plan is already showing the paper when
                // the highlight is applied.
                OpenPlanAndZoomToObjectsById(alreadyHighlightedIds);
                
                var (r, g, b) = _settingsService.GetColor(ColorTypes.ET_MODEL_HL_OBJECTS);
                // All returned ids are highlighted, including those on papers other than the one
                // shown.
                _highlightService.HighlightObjects(alreadyHighlightedIds, r, g, b);
            }

            // The prompt runs whether or not a highlight delegate was supplied.
            var userPrompt = CaeProjectLocalizationDictionary.ВыберитеОбъекты
                .GetLocalizedString();
            var selectedIds = _selectionService.SelectObjects(userPrompt);

            return selectedIds;
        }
        finally
        {
            _highlightService.UnhighlightObjects();
        }
    }

    private void OpenPlanAndZoomToObjectsById(IReadOnlyList<GlobalId> objIds)
    {
        // With no ids, no paper is opened and nothing is zoomed.
        if (objIds.Count <= 0)
            return;

        // Only the first id's paper is shown and zoomed; for example, ids on papers 5, 5 and 7
        // show paper 5 and zoom to its two objects.
        int paperId = objIds[0].paperId;

        var nativeObjectIds = objIds
            .Where(id => id.paperId == paperId)
            .Select(id => _woFactory.GetIdByHandle(id.handle))
            .ToArray();

        _projectService.GetPaperName(paperId, out var paperName);
        Prisarix.Acad.Interop.NativeComponent.CadWindowHelper.ShowPaper(_projectService, paperName);

        // The zoom uses a factor of 1.
        _cwCadSelectionManager.ZoomObjects(nativeObjectIds, 1d);
    }
}
