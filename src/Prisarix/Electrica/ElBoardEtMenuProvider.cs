/*
 * Builds the context menu for an electrical board and wires each entry to a handler that passes
 * the same board to an injected service. The menu always holds the group board table entry and,
 * after a separator, the properties entry. Schema generation appears only when a generator was
 * supplied, and phase balancing only when the board feeds enough single-phase lines. The handlers
 * read only fields set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Et;
using Prisarix.Kit.ContextMenu;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Localization;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica;

[EtModelContextMenuProvider(typeof(ElBoard))]
public sealed class ElBoardEtMenuProvider : IContextMenuItemsProvider
{
    private readonly ElBoard _board;
    private readonly IPropertyGridService _propertyGridService;
    private readonly IEtModelService _etModelService;
    private readonly IElGroupBoardTableViewService _elGroupBoardTableViewService;
    private readonly IAutoPhaseBoardBalancer _boardPhaseBalancer;
    private readonly ISchemaGenerator _schemaGenerator;
    /// <summary>
    /// Every dependency except schemaGenerator is null-checked. A null schemaGenerator is allowed
    /// and simply hides the schema entry.
    /// </summary>
    public ElBoardEtMenuProvider(ElBoard board, IPropertyGridService propertyGridService, IEtModelService etModelService, IElGroupBoardTableViewService elGroupBoardTableViewService, IAutoPhaseBoardBalancer boardPhaseBalancer, ISchemaGenerator schemaGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(boardPhaseBalancer, "boardPhaseBalancer");
        Guard.ThrowIf.Argument.IsNull(elGroupBoardTableViewService, "elGroupBoardTableViewService");
        Guard.ThrowIf.Argument.IsNull(etModelService, "etModelService");
        Guard.ThrowIf.Argument.IsNull(propertyGridService, "propertyGridService");
        Guard.ThrowIf.Argument.IsNull(board, "board");
        _board = board;
        _propertyGridService = propertyGridService;
        _etModelService = etModelService;
        _elGroupBoardTableViewService = elGroupBoardTableViewService;
        _boardPhaseBalancer = boardPhaseBalancer;
        _schemaGenerator = schemaGenerator;
    }

    public List<ContextMenuCommandItem> GetMenuItems()
    {
        // A new list is built on each call, so the optional entries reflect the board's feeders at
        // the time the menu is requested.
        List<ContextMenuCommandItem> menuItems = new List<ContextMenuCommandItem>();
        ContextMenuCommandItem GroupBoardTable = new ContextMenuCommandItem("_groupBoardTable", CaeProjectLocalizationDictionary.ТаблицаГрупповыхЩитков.GetLocalizedString(), OnGroupBoardTable);
        menuItems.Add(GroupBoardTable);
        if (_schemaGenerator != null)
        {
            ContextMenuCommandItem generateSchema = new ContextMenuCommandItem("_createSchema", ElsLocalizationDictionary.СоздатьПринципиальнуюСхему.GetLocalizedString(), OnCreateSchema);
            menuItems.Add(generateSchema);
        }

        if (IsAutoBalance)
        {
            ContextMenuCommandItem phaseBalance = new ContextMenuCommandItem("_autoPhaseBoardBalance", ElsLocalizationDictionary.AutoPhaseBalance.GetLocalizedString(), OnAutoPhaseLoadBalance);
            menuItems.Add(phaseBalance);
        }

        // The separator is added unconditionally, so it always sits directly above Properties
        // whatever optional entries precede it.
        menuItems.Add(new ContextMenuSeparator());
        ContextMenuCommandItem Properties = new ContextMenuCommandItem("_showProperties", PlatformLocalizationDictionary.Properties, OnShowProperties);
        menuItems.Add(Properties);
        return menuItems;
    }

    /// <summary>
    /// Counts outgoing feeders whose phase count is ONE. For example, two such feeders plus four
    /// others gives 2, and the entry stays hidden; three single-phase feeders show it.
    /// </summary>
    private bool IsAutoBalance => _board.OutFiders.Count((ICaeFider outFider) => outFider.PhaseCount == DbFider.PhaseCountEnum.ONE) >= 3;

    private void OnAutoPhaseLoadBalance(MenuItemClickEventArgs eventargs)
    {
        // The balancer is guaranteed non-null by the constructor guard.
        _boardPhaseBalancer.AutoBalance(_board);
    }

    private void OnCreateSchema(MenuItemClickEventArgs eventArgs)
    {
        // This repeats the menu's gating check, so the handler stays harmless if it is ever
        // invoked without a generator.
        if (_schemaGenerator != null)
        {
            Action showEmsAction = delegate
            {
                _schemaGenerator.GenerateSchema(_board);
            };
            // Generation is passed to HideEtModelForm as a callback rather than run directly, so
            // whether and when it executes is decided by that service.
            _etModelService.HideEtModelForm(showEmsAction);
        }
    }

    private void OnShowProperties(MenuItemClickEventArgs eventArgs)
    {
        _propertyGridService.ShowPropGridStructureObj(_board);
    }

    private void OnGroupBoardTable(MenuItemClickEventArgs eventargs)
    {
        _elGroupBoardTableViewService.ShowGroupBoardTable(_board);
    }
}
