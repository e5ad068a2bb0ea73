/*
 * Runs check trees inside a modal dialog session, allowing one session at a time for each service
 * instance. DoCheck opens the check form, loads the check settings before the form is shown and
 * saves them after every close. The form calls back through ICheckMgr to run checks
 * (StartChecking) and to report the selected check and error objects. When the user asks to show
 * errors on the plan, the live objects of the selected errors are highlighted in the configured
 * error color. Ending the session clears the selection, gives every check a new net and releases
 * the session flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.PlatformLocalizationDictionary;
using Prisarix.Settings;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Visibility = System.Windows.Visibility;

namespace Prisarix.CAE.ChecksLib
{
	[Component]
	public sealed class CaeCheckService : ICheckMgr
	{
		private readonly ICaeApplication _caeApplication;
		private readonly IMessageBox _messageBox;
		private readonly ICadShowOnPlanService _cadShowOnPlanService;
		private readonly ISettingsService _settingsService;
		private readonly IWoBankCollection _bankCollectionService;
		private readonly ICursor _cursor;
		private readonly IPropertyGridService _propertyGridService;
		private readonly ICommonSystemSettings _commonSystemSettings;
		private readonly IAcadNetFactory _netFactory;
		private readonly IDialogStack _dialogStack;
		/// <summary>
		/// The form sets these two fields through ICheckMgr during a session, and ClearService
		/// resets them to null when the session ends.
		/// </summary>
		private CaeBaseCheck _selected;
		private List<CaeCheckErrorObj> _selectedErrorObjects;

		public CaeCheckService(ICadShowOnPlanService cadShowOnPlanService, ISettingsService settingsService, ICaeApplication caeApplication,
			IDialogStack dialogStack, IWoBankCollection bankCollectionService, IMessageBox messageBox, ICursor cursor,
			IPropertyGridService propertyGridService, ICommonSystemSettings commonSystemSettings, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
			Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
			Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
			Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
			Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
			Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));

			_cadShowOnPlanService = cadShowOnPlanService;
			_settingsService = settingsService;
			_dialogStack = dialogStack;
			_bankCollectionService = bankCollectionService;
			_cursor = cursor;
			_propertyGridService = propertyGridService;
			_commonSystemSettings = commonSystemSettings;
			_netFactory = netFactory;
			_caeApplication = caeApplication;
			_messageBox = messageBox;
		}

		/// <summary>
		/// Opens the check dialog and keeps reopening it until the result is None. Whatever way an
		/// opened session exits, the finally block resets every check and allows a new session to
		/// start; a call turned away by CanRunChecks leaves the open session alone.
		/// </summary>
		public void DoCheck(IReadOnlyList<CaeBaseCheck> checkList, Boolean isShowOnPlanBtn)
		{
			if (!CanRunChecks())
			{
				return;
			}

			try
			{
				// This flag is set inside the try, so the finally block clears it even if building
				// or showing the form throws.
				ChecksStarted = true;

				var checkForm = new CheckForm(_propertyGridService, _commonSystemSettings, isShowOnPlanBtn);
				checkForm.SetManager(this, checkList);
				checkForm.ShowOnPlan.Visibility = isShowOnPlanBtn ? Visibility.Visible : Visibility.Collapsed;

				// Settings are applied to the checks before the form is cleared, expanded and
				// refreshed.
				CheckSettings.Load(checkList);

				checkForm.ClearForm();
				checkForm.ExpandAll();
				checkForm.UpdateView();

				// After each close the settings are saved. Showing on the plan ends the session
				// only if highlighting returns Ok. With no selection, NoSel makes the loop reopen
				// the dialog, and so does any other result except None.
				do
				{
					checkForm.ShowDialogOnOwner(_dialogStack);

					CheckSettings.Save(checkList);
					if (checkForm.ResDlg == CheckForm.Results.ShowOnPlan && ShowErrorObjects() == ErrCode.Ok)
					{
						// Returning from inside the try still runs the finally block, so the
						// cleanup happens on this path too.
						checkForm.Close();
						return;
					}
				}
				while (checkForm.ResDlg != CheckForm.Results.None);

				checkForm.Close();
			}
			finally
			{
				ClearService();

				foreach (CaeBaseCheck check in checkList)
				{
					check.ClearChecks(_netFactory);
				}

				ChecksStarted = false;
			}
		}

		private void ClearService()
		{
			_selected = null;
			_selectedErrorObjects = null;
		}

		/// <summary>
		/// Returns NoSel when nothing is selected. Otherwise it gathers the AcId of every live
		/// object across all selected errors and skips dead ones. For example, errors with 2 and 1
		/// objects, one of them dead, give 2 ids.
		/// </summary>
		private ErrCode ShowErrorObjects()
		{
			if (_selectedErrorObjects == null)
			{
				return ErrCode.NoSel;
			}

			var globalIds = new List<GlobalId>();
			foreach (CaeCheckErrorObj errorObj in _selectedErrorObjects)
			{
				globalIds.AddRange(errorObj.ErrorObject.Where(obj => obj.IsObjectAlive).Select(obj => obj.AcId));
			}

			CwColor color = _settingsService.GetColor(ColorTypes.RED_ERR_OBJS);
			// If no error color is configured, red is used instead.
			if (color == CwColor.None)
			{
				color = CwColors.Red;
			}
			return _cadShowOnPlanService.ShowObjects(globalIds, new ShowObjectSettings { Color = color });
		}

		/// <summary>
		/// The wait cursor is held for the whole loop and released when the using block ends. The
		/// bank is loaded before each check. A failing check is logged under its name and the next
		/// check still runs.
		/// </summary>
		void ICheckMgr.StartChecking(IReadOnlyList<CaeBaseCheck> checkList)
		{
			using (_cursor.SetCursor(Cursors.Wait))
			{
				foreach (CaeBaseCheck check in checkList)
				{
					try
					{
						_bankCollectionService.LoadBank();
						check.DoCheck();
					}
					catch (Exception e)
					{
						ExceptionLogger.Log(e, check.NameOfCheck);
					}
				}
			}
		}

		void ICheckMgr.CheckingSelected(CaeBaseCheck check)
		{
			_selected = check;
		}

		CaeBaseCheck ICheckMgr.Selected => _selected;

		List<CaeCheckErrorObj> ICheckMgr.SelectedErrorObjs
		{
			set => _selectedErrorObjects = value;
		}

		/// <summary>
		/// With no current project the call is refused without a message. A session already in
		/// progress shows a notice and is refused.
		/// </summary>
		private Boolean CanRunChecks()
		{
			if (_caeApplication.CurProject == null)
			{
				return false;
			}

			if (ChecksStarted)
			{
				_messageBox.Show(CaeProjectLocalizationDictionary.НаДругомПланеУжеОткрытоОкноПроверок_.GetLocalizedString(), PlatformLocalizationDictionary.OK);
				return false;
			}

			return true;
		}

		private Boolean ChecksStarted { get; set; }
	}
}
