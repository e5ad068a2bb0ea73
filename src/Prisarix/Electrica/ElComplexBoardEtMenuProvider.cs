/*
 * Builds the context menu for an ElComplexBoard in the model tree. A schema item appears only when
 * a schema generator was injected, and an auto phase balancing item only when the board qualifies.
 * A separator and a properties item always follow. Every handler acts on the board given to the
 * constructor, so the menu and its commands always target that one board.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Et;
using Prisarix.Kit.ContextMenu;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards.AutoPhaseBalance;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	[EtModelContextMenuProvider(typeof(ElComplexBoard))]
	public sealed class ElComplexBoardEtMenuProvider : IContextMenuItemsProvider
	{
		private readonly ElComplexBoard _board;
		private readonly ISchemaGenerator? _schemaGenerator;
		private readonly IEtModelService _modelService;
		private readonly IPropertyGridService _gridService;
		private readonly IAutoPhaseBoardBalancer _boardPhaseBalancer;

		/// <summary>
		/// The schema generator may be null, which removes its menu item. Every other dependency is
		/// required.
		/// </summary>
		public ElComplexBoardEtMenuProvider(ElComplexBoard board, ISchemaGenerator? schemaGenerator, IEtModelService modelService, IPropertyGridService gridService, IAutoPhaseBoardBalancer boardPhaseBalancer)
		{
			Guard.ThrowIf.Argument.IsNull(boardPhaseBalancer);
			Guard.ThrowIf.Argument.IsNull(gridService);
			Guard.ThrowIf.Argument.IsNull(modelService);
			Guard.ThrowIf.Argument.IsNull(board);

			_board = board;
			_schemaGenerator = schemaGenerator;
			_modelService = modelService;
			_gridService = gridService;
			_boardPhaseBalancer = boardPhaseBalancer;
		}

		public List<ContextMenuCommandItem> GetMenuItems()
		{
			var result = new List<ContextMenuCommandItem>();

			if (_schemaGenerator != null)
			{
				var schemaItem = new ContextMenuCommandItem("_createSchema", ElsLocalizationDictionary.CreateSchema.GetLocalizedString(), OnCreateSchema);
				result.Add(schemaItem);
			}

			if (IsAutoBalance)
			{
				var autoBalanceItem = new ContextMenuCommandItem("_autoPhaseBoardBalance", ElsLocalizationDictionary.AutoPhaseBoardBalance.GetLocalizedString(), OnAutoPhaseLoadBalance);
				result.Add(autoBalanceItem);
			}

			result.Add(new ContextMenuSeparator());

			var propertyItem = new ContextMenuCommandItem("_showProperties", PlatformLocalizationDictionary.Properties, OnShowProperties);
			result.Add(propertyItem);

			return result;
		}

		/// <summary>
		/// True when at least three outgoing fiders are single-phase. With only two single-phase
		/// fiders the item is not offered, whatever the number of other fiders.
		/// </summary>
		private bool IsAutoBalance => _board.OutFiders.Count(outFider => outFider.PhaseCount == DbFider.PhaseCountEnum.ONE) >= 3;

		private void OnAutoPhaseLoadBalance(MenuItemClickEventArgs eventargs)
		{
			_boardPhaseBalancer.AutoBalance(_board);
		}

		private void OnCreateSchema(MenuItemClickEventArgs eventArgs)
		{
			// This is checked again because the field is nullable, although the menu wires this
			// handler only when the field is set.
			if (_schemaGenerator != null)
			{
				// The generator is called from inside the callback handed to HideEtModelForm
				// rather than being called directly.
				_modelService.HideEtModelForm(() => { _schemaGenerator.GenerateSchema(_board); });
			}
		}

		private void OnShowProperties(MenuItemClickEventArgs eventArgs)
		{
			_gridService.ShowPropGridStructureObj(_board);
		}
	}
}
