/*
 * Manages the project's technical equipment container. It loads the container from a file beside
 * the project, or builds it from older storage when that file is absent, and saves it back after
 * the editing dialog and on close. It also answers lookups by label or id. Before each dialog, and
 * whenever the set service reports a change, it rebuilds every equipment item's consumer list from
 * several object banks in the drawing. While the dialog is open, the form's show-on-plan and
 * set-on-plan callbacks are held in fields, so ShowObjectsOnPlan and SetOnPlan reach the form.
 * Outside that time those two calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.GUI;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.RtmBase;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Te;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica.TechTask
{
	
	[Component]
	public sealed class TechTaskServiceR2 : CwComponent, ITechTaskServiceR2, ITechnicalEquipService
	{
		private readonly ISettingsService _settingsService;
		private readonly ICadShowOnPlanService _cadShowOnPlanService;
		private readonly IDatabaseProxyComponent _databaseProxyComponent;
		private readonly IElRtmBaseService _elRtmBaseService;
		private readonly IDialogStack _dialogStack;
		private readonly IWoBankCollection _bankCollectionService;
		private readonly IAcadNetFactory _netFactory;
		private readonly ITechnicalEquipSetService _technicalEquipSetService;
		/// <summary>
		/// An empty path means no project is loaded, and Save then returns without writing.
		/// </summary>
		private string _prjPath = String.Empty;
		private TeContainerR2 _teContainer;
		/// <summary>
		/// Assigned only while ShowTechnicalTaskFormInternal has its form open, and cleared in that
		/// method's finally block.
		/// </summary>
		private ShowObjectsOnPlanDelegate? _showObjectsOnPlan;
		private SetOnPlanDelegate? _setOnPlan;
		/// <summary>
		/// Built lazily on the first read of TeExpand; the setter lets callers replace it.
		/// </summary>
		private ISortTableItem? _teExpand;

		public TechTaskServiceR2(ISettingsService settingsService,
			ICadShowOnPlanService cadShowOnPlanService,
			IDatabaseProxyComponent databaseProxyComponent,
			IElRtmBaseService elRtmBaseService,
			IDialogStack dialogStack,
			IWoBankCollection bankCollectionService,
			IAcadNetFactory netFactory,
			ITechnicalEquipSetService technicalEquipSetService)
		{
			ThrowIf.Argument.IsNull(technicalEquipSetService, nameof(technicalEquipSetService));
			ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
			ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
			ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
			ThrowIf.Argument.IsNull(elRtmBaseService, nameof(elRtmBaseService));
			ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));

			_settingsService = settingsService;
			_cadShowOnPlanService = cadShowOnPlanService;
			_databaseProxyComponent = databaseProxyComponent;
			_elRtmBaseService = elRtmBaseService;
			_dialogStack = dialogStack;
			_bankCollectionService = bankCollectionService;
			_netFactory = netFactory;
			_technicalEquipSetService = technicalEquipSetService;

			// Every change the set service reports rebuilds the consumer lists. That needs a
			// loaded container, because FillUsedTechnicalEquipment throws when none is set.
			_technicalEquipSetService.TechnicalEquipmentChanged += OnTechnicalEquipmentChanged;
		}

		public override void Activate()
		{
			// Registers this instance as the service that TechnicalEquip reaches through its
			// static setter.
			TechnicalEquip.SetTeService(this);
		}

		private void OnTechnicalEquipmentChanged()
		{
			FillUsedTechnicalEquipment();
		}

		private string TeFileName => ElectricaCoreLocalizationDictionary.ТехнологическоеОборудование_xml.GetLocalizedString();

		public TeContainerR2? TeContainer
		{
			get => _teContainer;
			// Every assignment, null included, is copied into the set service, so both hold the
			// same container.
			set
			{
				_teContainer = value;
				_technicalEquipSetService.TeContainer = _teContainer;
			}
		}

		public bool IsOneWindow()
		{
			return _dialogStack.Count() == 1;
		}

		/// <summary>
		/// Any exception is logged and swallowed, so the caller cannot detect a failed load.
		/// _prjPath is set only after a container has been assigned.
		/// </summary>
		public void Load([NotNull] string prjPath)
		{
			try
			{
				var prjFolder = Path.GetDirectoryName(prjPath);
				var fileName = OS.PathCombiner.Combine(prjFolder!, TeFileName);

				// When no saved file exists, a new container is filled with the boards and the
				// counter that TryOpenOld reads from older storage. The file is written by the
				// next Save.
				if (!File.Exists(fileName))
				{
					var techEquipContainer = new TechnicalEquipmentContainer();
					techEquipContainer.TryOpenOld(prjPath);
					TeContainer = new TeContainerR2();
					TeContainer.Children.Clear();

					foreach (var item in techEquipContainer.BoardList)
					{
						TeContainer.Children.Add(item);
					}

					TeContainer.TeCounter = techEquipContainer.TeCounter;
					_prjPath = prjPath;
					return;
				}

				if (ItemSerializer.Serializer.Load(fileName) is TeContainerR2 techEquipContainerR2)
				{
					TeContainer = techEquipContainerR2;
					TeContainer.CheckTeIndices();
					_prjPath = prjPath;
				}
				else
				{
					throw new Exception(ElectricaCoreLocalizationDictionary.НеЗагруженоТЗ.GetLocalizedString());
				}
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		/// <summary>
		/// Saves first. A missing project folder ends the call quietly, and in every case the
		/// finally block drops the container and the path, so the next Load starts empty.
		/// </summary>
		public void Close()
		{
			try
			{
				Save();
			}
			catch (DirectoryNotFoundException)
			{
				return;
			}
			finally
			{
				TeContainer = null!;
				_prjPath = string.Empty;
			}
		}

		private void Save()
		{
			try
			{
				if (string.IsNullOrEmpty(_prjPath))
				{
					return;
				}

				var prjFolder = Path.GetDirectoryName(_prjPath);
				var fileName = OS.PathCombiner.Combine(prjFolder!, TeFileName);
				ItemSerializer.Serializer.Save(fileName, TeContainer!);
			}
			catch (DirectoryNotFoundException)
			{
				// DirectoryNotFoundException is rethrown so Close can handle a vanished folder;
				// all other failures are only logged.
				throw;
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		public void ShowTechnicalTaskForm()
		{
			ShowTechnicalTaskFormInternal(TechnicalFormMode.Edit, null);
		}

		public TechnicalEquip? SelectTechnicalEquip(LoadingCategory? loadingCategory, TechnicalEquip? currentEquip)
		{
			return ShowTechnicalTaskFormInternal(TechnicalFormMode.Select, loadingCategory, currentEquip);
		}

		/// <summary>
		/// Returns null when no container is loaded or when the dialog ends with any result but Ok.
		/// After a ShowObjects or SetOnPlan result, the plan action runs while the dialog is
		/// closed, and the loop then shows the same form again. The container is saved after every
		/// run, whatever the result.
		/// </summary>
		private TechnicalEquip? ShowTechnicalTaskFormInternal(TechnicalFormMode technicalFormMode, LoadingCategory? loadingCategory, TechnicalEquip? currentEquipment = null)
		{
			if (TeContainer is null)
			{
				return null;
			}

			// Consumer lists are refreshed and the container validated before the form reads them
			// through SetData.
			FillUsedTechnicalEquipment();
			TeContainer.Validate();
			TechnicalEquip? result = null;

			using (var technicalTaskForm = new TechnicalTaskForm(technicalFormMode, loadingCategory))
			{
				try
				{
					_showObjectsOnPlan = technicalTaskForm.ShowObjectsDelegate;
					_setOnPlan = technicalTaskForm.SetOnPlanDelegate;
					technicalTaskForm.SortTable = TeExpand;
					technicalTaskForm.SetData(this);
					technicalTaskForm.SelectedEquip = currentEquipment;

					do
					{
						technicalTaskForm.ShowDialogOnOwner(_dialogStack);

						if (technicalTaskForm.DlgRes == TechnicalTaskFormResult.ShowObjects)
						{
							// Red is used when no working colour is configured.
							var color = _settingsService.GetColor(ColorTypes.Working);
							if (color == CwColor.None)
							{
								color = CwColors.Red;
							}

							_cadShowOnPlanService.ShowOneAfterAnother(technicalTaskForm.ObjectsToShow, new ShowObjectSettings {Color = color});
						}

						if (technicalTaskForm.DlgRes == TechnicalTaskFormResult.SetOnPlan && technicalTaskForm.TechnicalEquipToPlan is not null)
						{
							_technicalEquipSetService.SetOnPlan(technicalTaskForm.TechnicalEquipToPlan);
						}
					}
					while (technicalTaskForm.DlgRes == TechnicalTaskFormResult.ShowObjects || technicalTaskForm.DlgRes == TechnicalTaskFormResult.SetOnPlan);

					if (technicalTaskForm.DlgRes == TechnicalTaskFormResult.Ok)
					{
						result = technicalTaskForm.SelectedEquip;
					}
				}
				finally
				{
					// Clearing the callbacks keeps ShowObjectsOnPlan and SetOnPlan from reaching
					// the form once it has been disposed.
					_showObjectsOnPlan = null;
					_setOnPlan = null;
				}
			}

			Save();

			return result;
		}

		public void ShowObjectsOnPlan(IReadOnlyList<GlobalId> ids)
		{
			ThrowIf.Argument.IsNull(ids, nameof(ids));

			var net = _netFactory.NewNet();

			// Each id is opened once, and ids that do not open to a drawing node are dropped
			// before the callback runs.
			var objs = ids.Distinct().Select(id => net.OpenObject(id)).OfType<IAcadNode>().ToList();

			_showObjectsOnPlan?.Invoke(objs);
		}

		public void SetOnPlan(TechnicalEquip technicalEquip)
		{
			_setOnPlan?.Invoke(technicalEquip);
		}

		public ISortTableItem TeExpand
		{
			get => _teExpand ?? (_teExpand = SortTableItem.BuildExpandStateItem<TeSortTableItem>(TeContainer));
			set => _teExpand = value;
		}

		/// <summary>
		/// Rebuilds MyConsumers from scratch. Every list is cleared first, and then object ids are
		/// added from four loading banks, from sockets and from boards. Clearing must come before
		/// all of the adding, or ids from earlier runs would remain.
		/// </summary>
		private void FillUsedTechnicalEquipment()
		{
			ThrowIf.Variable.IsNull(TeContainer, nameof(TeContainer));

			foreach (var teItem in TeContainer.FullTeList)
			{
				teItem.MyConsumers.Clear();
				teItem.SetItemText();
			}

			// The banks are loaded once here, and AddSocketsEquipment and AddBoardConsumers read
			// from the same loaded banks afterwards.
			_bankCollectionService.LoadBank();
			GlobalId[] idHeater;
			_bankCollectionService.GetBankColl(out idHeater, 3049);
			ThrowIf.Variable.IsNull(idHeater, nameof(idHeater));

			GlobalId[] idEngine;
			_bankCollectionService.GetBankColl(out idEngine, 3048);
			ThrowIf.Variable.IsNull(idEngine, nameof(idEngine));

			GlobalId[] idComplexEp;
			_bankCollectionService.GetBankColl(out idComplexEp, 3082);
			ThrowIf.Variable.IsNull(idComplexEp, nameof(idComplexEp));

			GlobalId[] idDd;
			_bankCollectionService.GetBankColl(out idDd, 3081);
			ThrowIf.Variable.IsNull(idDd, nameof(idDd));

			var loadingingIds = new List<GlobalId>();
			loadingingIds.AddRange(idHeater);
			loadingingIds.AddRange(idEngine);
			loadingingIds.AddRange(idComplexEp);
			loadingingIds.AddRange(idDd);

			var net = _netFactory.NewNet();
			// Only loading objects that link to an equipment item are kept. Each adds its own id
			// to that item and refreshes the item's caption.
			foreach (var loading in loadingingIds.Select(net.OpenObject).OfType<ElLoadingEq>().Where(loading => loading.TechEquipPrp is not null))
			{
				loading.TechEquipPrp.MyConsumers.Add(loading.AcId);
				loading.TechEquipPrp.SetItemText();
			}

			AddSocketsEquipment(net);
			AddBoardConsumers(net);
		}

		private void AddSocketsEquipment(IAcadNet net)
		{
			GlobalId[] socketIds;
			_bankCollectionService.GetBankColl(out socketIds, 3001);
			ThrowIf.Variable.IsNull(socketIds, nameof(socketIds));

			// A socket counts only when it is not connected to equipment, is assigned as
			// Neighbourhood and links to an equipment item.
			foreach (var socket in socketIds.Select(net.OpenObject).OfType<ElSocket>().Where(s => !s.IsTeConnected && s.LoadingAssignment == LoadingAssignment.Neighbourhood && s.TechEquipPrp is not null))
			{
				socket.TechEquipPrp.MyConsumers.Add(socket.AcId);
			}
		}

		private void AddBoardConsumers(IAcadNet net)
		{
			GlobalId[] boardIds;
			_bankCollectionService.GetBankColl(out boardIds, 3099);
			ThrowIf.Variable.IsNull(boardIds, nameof(boardIds));

			var loadingingIds = boardIds.Select(net.OpenObject).OfType<IShell>();

			foreach (var board in loadingingIds)
			{
				// Each consumer inside a board adds the board's id, not its own id, to the
				// consumer's equipment; consumers without equipment are skipped.
				foreach (var o in board.GetShellConsumers().OfType<ElConsumerData>())
				{
					o.TechEquip?.MyConsumers.Add(board.AcId);
				}
			}
		}

		/// <summary>
		/// Labels are compared after both sides are trimmed, so " Pump " matches "Pump". A blank or
		/// null name returns null without searching, and when labels repeat the first match is
		/// returned.
		/// </summary>
		public TechnicalEquip? GetEquip([CanBeNull] string name)
		{
			ThrowIf.Variable.IsNull(TeContainer, nameof(TeContainer));

			return String.IsNullOrWhiteSpace(name)
				? null
				: TeContainer.FullTeList.FirstOrDefault(teItem => teItem.Label.Trim() == name.Trim());
		}

		public TechnicalEquip? GetEquip(int id)
		{
			ThrowIf.Variable.IsNull(TeContainer, nameof(TeContainer));

			return TeContainer.FullTeList.FirstOrDefault(teItem => teItem.UnicId == id);
		}

		/// <summary>
		/// Returns null when the user cancels; otherwise returns the ids ticked in the dialog,
		/// which can be an empty list.
		/// </summary>
		public List<int>? SelectTeReservationList(List<int> ids)
		{
			ThrowIf.Variable.IsNull(TeContainer, nameof(TeContainer));

			var techList = TeContainer.FullTeList;
			using var dlg = new TeSelectionForm();
			dlg.SetData(techList, ids);

			return dlg.ShowDialogOnOwner(_dialogStack) == DialogResult.OK ? dlg.GetSelectedIds() : null;
		}

		/// <summary>
		/// Joins labels with "; " and skips ids that no longer resolve. For example, ids [1, 9, 2]
		/// where 9 is missing give "A; B". A loaded container is needed, because GetEquip throws
		/// without one.
		/// </summary>
		public string GetReservationListString(List<int> ids)
		{
			var reservedString = string.Empty;

			foreach (var tEq in ids.Select(GetEquip)
				.Where(tEq => tEq is not null))
			{
				if (!String.IsNullOrEmpty(reservedString))
				{
					reservedString += "; ";
				}

				reservedString += tEq!.Label;
			}

			return reservedString;
		}

		public List<TechnicalEquip> GetTeList()
		{
			ThrowIf.Variable.IsNull(TeContainer, nameof(TeContainer));

			return TeContainer.FullTeList;
		}

		/// <summary>
		/// Splitting "A; B" on ';' gives "A" and " B", and GetEquip's trimming resolves both. Empty
		/// or unknown parts are skipped, and a repeated label gives a repeated id.
		/// </summary>
		public List<int> GetIdListByDisplayReserverString(string value)
		{
			var ids = new List<int>();

			foreach (var splitString in value.Split(';'))
			{
				var eq = GetEquip(splitString);
				if (eq is null)
				{
					continue;
				}

				ids.Add(eq.UnicId);
			}

			return ids;
		}

		private readonly List<TechnicalEquip> _reservedList = new List<TechnicalEquip>();
		private readonly List<TechnicalEquip> _mainReserveList = new List<TechnicalEquip>();

		/// <summary>
		/// Caches two lists: every equipment item whose work mode is Reserved, and, without
		/// duplicates, the items those reserves name in ReservedListIds. Both lists are emptied
		/// first, so with no container both checks return false.
		/// </summary>
		void ITechnicalEquipService.LoadReservationData()
		{
			_reservedList.Clear();
			_mainReserveList.Clear();

			if (TeContainer is null)
			{
				return;
			}

			foreach (var eq in TeContainer.FullTeList)
			{
				if (eq.PurposeWorkMode != PurposeWorkEnum.Reserved)
				{
					continue;
				}

				_reservedList.Add(eq);
				foreach (var tEqId in eq.ReservedListIds)
				{
					// Ids that no longer resolve are skipped, and the Contains check stops an item
					// named by several reserves from being added twice.
					var tEq = GetEquip((int) tEqId);
					if (tEq is null || _mainReserveList.Contains(tEq))
					{
						continue;
					}

					_mainReserveList.Add(tEq);
				}
			}
		}

		/// <summary>
		/// Only the branch that matches the equipment's load category runs. Cancelling the database
		/// picker returns early and leaves the equipment unchanged; other categories do nothing.
		/// </summary>
		public void SetRecieverFromDB(object sender, PropertyGridButtonEventArg e)
		{
			var eq = e.GetFirst<TechnicalEquip>();

			if (eq.LoadCategory == LoadingCategory.Engine)
			{
				if (_databaseProxyComponent.SelectDbObject(typeof(ElDbEngine), -1) is not ElDbEngine db)
				{
					return;
				}

				eq.SetDataFrom(db);
			}

			if (eq.LoadCategory == LoadingCategory.Heater)
			{
				if (_databaseProxyComponent.SelectDbObject(typeof(ElDbHeater), -1) is not ElDbHeater db)
				{
					return;
				}

				eq.SetDataFrom(db);
			}

			if (eq.LoadCategory == LoadingCategory.ComplexElementarySoket)
			{
				if (_databaseProxyComponent.SelectDbObject(typeof(ElDbComplex), -1) is not ElDbComplex db)
				{
					return;
				}

				eq.SetDataFrom(db);
			}
		}

		public void SetKiFromRtmBase(object sender, PropertyGridButtonEventArg e)
		{
			var eq = e.GetFirst<TechnicalEquip>();

			using (new CommandStart("TechnicalTaskForm: Set from rtm base"))
			{
				_elRtmBaseService.ShowGxBases();
				// A null record means nothing was picked, and the equipment is left as it is.
				var record = _elRtmBaseService.SelectedRtm;

				if (record is null)
				{
					return;
				}

				if (_elRtmBaseService.UseKi)
				{
					eq.Ki = record.Ki;
				}

				if (_elRtmBaseService.UseCosPhi)
				{
					var cos = record.CosPhi;
					// A cos φ from the record outside (0, 1] is ignored and the current value
					// kept, while Ki is copied without any range check.
					if (cos > 0 && cos <= 1)
					{
						eq.CosPhi = record.CosPhi;
					}
				}
			}
		}

		bool ITechnicalEquipService.IsReserveTe(TechnicalEquip eq)
		{
			return _reservedList.Contains(eq);
		}

		bool ITechnicalEquipService.IsMainReserveTe(TechnicalEquip eq)
		{
			return _mainReserveList.Contains(eq);
		}
	}
}
