/*
 * Hooks the electrical part of the application into the ET model window and the settings window.
 * Initialize registers the service as the feeder-wrapper factory, as an ET add-in and as a
 * settings add-in, and Activate registers the height table file. The ET window then reads Tabs,
 * Toolbars and Menus, and calls OnShowEtForm to recalculate the network. The settings window reads
 * SettingsTabs, which rebuilds its panels on every read and saves each panel's data through a
 * close-window handler.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module;
using Prisarix.Cad;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.ViewModel;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ModuleBase;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Calc.LightCalcPM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Electrica.ElAppAddIn.GxSettings;
using Prisarix.Electrica.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Common.Guard;
using GxSettingsPanel = Prisarix.Electrica.ElAppAddIn.GxSettings.GxSettingsPanel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.ObjectLib.ESN;

namespace Prisarix.Electrica.ElAppAddIn
{
	[Component]
	public sealed class EtAppAddInService : CwComponent, IEtApplicationAddIn, ISettingsAddIn, IEtFiderWrapperFactory
	{
		readonly IEtModelService _etModelService;
		readonly ISettingsService _settingsService;
		readonly IElNetCalculator _elNetCalculator;
		readonly ICaeMarkableService _caeMarkableService;
		readonly ICaeHeightManager _caeHeightManager;
		readonly IProjectSettingService _projectSettingService;
		readonly ICaeServiceSettingsManager _caeServiceSettingsManager;
		readonly IMarkerManager _markerManager;
		readonly ICaeApplication _caeApplication;
		readonly ILegendColorService _legendColorService;
		/// <summary>
		/// Holds the connection tree view mode between reads of Tabs. It starts as Electric and is
		/// updated only when a connection panel closes, so a new panel reopens in the mode the user
		/// last left.
		/// </summary>
		ConnNetTreeState _connectionNetTreeState = ConnNetTreeState.Electric;

		/// <summary>
		/// All ten dependencies are required; Guard throws on the first null argument before any
		/// field is assigned.
		/// </summary>
		public EtAppAddInService(IEtModelService etModelService, ISettingsService settingsService, IElNetCalculator elNetCalculator, ICaeMarkableService caeMarkableService, ICaeHeightManager caeHeightManager, IProjectSettingService projectSettingService, ICaeServiceSettingsManager caeServiceSettingsManager, IMarkerManager markerManager, ICaeApplication caeApplication, ILegendColorService legendColorService)
		{
			Guard.ThrowIf.Argument.IsNull(etModelService, nameof(etModelService));
			Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
			Guard.ThrowIf.Argument.IsNull(elNetCalculator, nameof(elNetCalculator));
			Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
			Guard.ThrowIf.Argument.IsNull(caeHeightManager, nameof(caeHeightManager));
			Guard.ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));
			Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager, nameof(caeServiceSettingsManager));
			Guard.ThrowIf.Argument.IsNull(markerManager, nameof(markerManager));
			Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
			Guard.ThrowIf.Argument.IsNull(legendColorService, nameof(legendColorService));
			_etModelService = etModelService;
			_settingsService = settingsService;
			_elNetCalculator = elNetCalculator;
			_caeMarkableService = caeMarkableService;
			_caeHeightManager = caeHeightManager;
			_projectSettingService = projectSettingService;
			_caeServiceSettingsManager = caeServiceSettingsManager;
			_markerManager = markerManager;
			_caeApplication = caeApplication;
			_legendColorService = legendColorService;
		}

		public override void Initialize()
		{
			// The factory is a static member, so every feeder wrapper created afterwards goes
			// through this instance, and any later assignment replaces it.
			CaeConnGroupFiderWrapper.FiderWrapperFactory = this;
			_etModelService.AddEtAppAddIn(this);
			_settingsService.AddSettingsAddIn(this);
		}

		public override void Activate()
		{
			// Registers the height table under CaeHeightManager's file name with no initializer;
			// SettingsTabs later loads the setting by that same name.
			SettingsManager.AddSettings<CaeDefHeightRecord, TableFile>(CaeHeightManager.HeightConfigFileName, (ISettingInitializer)null, null);
		}

		/// <summary>
		/// Every read builds new panel instances, so callers must not expect the same objects back
		/// twice.
		/// </summary>
		public List<IEtTab> Tabs
		{
			get
			{
				List<IEtTab> list = new List<IEtTab>();
				var connPanel = new EtModelConnectionPanel { ConnectionNetTreeState = _connectionNetTreeState };
				connPanel.Close += connPanel_Close;
				list.Add(connPanel);//вкладка "Схема подключения"
				EtPcSpPanel panel = new EtPcSpPanel();
				list.Add(panel);//вкладка "Бытовая нагрузка"
				return list;
			}
		}

		/// <summary>
		/// The cast holds because this handler is subscribed only to EtModelConnectionPanel
		/// instances in Tabs; it copies the panel's final tree state back into the field.
		/// </summary>
		private void connPanel_Close(object sender, System.EventArgs e) => _connectionNetTreeState = ((EtModelConnectionPanel)sender).ConnectionNetTreeState;

		/// <summary>
		/// Each time the ET form is shown, the whole current network is recalculated.
		/// </summary>
		public void OnShowEtForm() => PowerCalc();

		public List<IEtToolbar> Toolbars
		{
			get
			{
				// The toolbar and the main menu share one localized caption and are both filled by
				// BuildMenu.
				var toolBar = new EtToolbar(PlatformLocalizationDictionary.ET_PowerCalc.GetLocalizedString());
				BuildMenu(toolBar);
				return new List<IEtToolbar> { toolBar };
			}
		}

		public List<IEtMainMenuItem> Menus
		{
			get
			{
				var menu = new EtMainMenuItem(PlatformLocalizationDictionary.ET_PowerCalc.GetLocalizedString());
				BuildMenu(menu);
				return new List<IEtMainMenuItem> { menu };
			}
		}

		private void BuildMenu(IEtMenu menu)
		{
		}

		void PowerCalc(MenuItemClickEventArgs eventArgs) => PowerCalc();

		private void PowerCalc()
		{
			// The network is read from the model service at call time, so the calculation always
			// runs on the model's current net.
			IAcadNet net = _etModelService.Net;
			_elNetCalculator.CalculateAcadNet(net);
		}

		/// <summary>
		/// Rebuilt on every read: the marks, heights and legend tabs are always present, and the
		/// project tabs are added only when a project is open.
		/// </summary>
		public List<ISettingsControl> SettingsTabs
		{
			get
			{
				var list = new List<ISettingsControl>();
				var markPanel = new WcMarkPanel() { };
				markPanel.SetManager(_caeMarkableService);
				var settingMarkControl = new SettingsControl(PlatformLocalizationDictionary.ET_TCP_Marks.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_UserSettings.GetLocalizedString(), markPanel);
				settingMarkControl.CloseSettingsWindow += systemSettings_CloseSettingsWindow;
				list.Add(settingMarkControl);

				CaeHeightSettingsControl heightPanel = new CaeHeightSettingsControl();
				// Reloads the height table from its file before the panel is bound to the manager,
				// so the panel shows the stored values rather than stale in-memory ones.
				SettingsManager.LoadSetting(CaeHeightManager.HeightConfigFileName);
				heightPanel.SetManager(_caeHeightManager);
				var settingHeightControl = new SettingsControl(CaeProjectLocalizationDictionary.TCP_UserSettings_HeightSetting.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_UserSettings.GetLocalizedString(), heightPanel);
				settingHeightControl.CloseSettingsWindow += heightSettings_CloseSettingsWindow;
				list.Add(settingHeightControl);

				// Loading before SetRoot makes the editor start from the saved legend colours; the
				// close handler below writes the edited tree back.
				_legendColorService.Load();
				var legendPanel = new LegendEditorControl();
				legendPanel.SetRoot(_legendColorService.Root);
				SettingsControl legendSettings = new SettingsControl(CaeProjectLocalizationDictionary.TCP_LegendSetting.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_UserSettings.GetLocalizedString(), legendPanel);
				legendSettings.CloseSettingsWindow += (_,_) =>
				{
					_legendColorService.Save();
				};
				list.Add(legendSettings);

				// The project tabs read ProjectSettings, the cable settings and the current
				// project path, which are only used while a project is open.
				if (_projectSettingService.IsProjectOpened)
				{
					var innerPrjSettings = new ProjectSettinsControl();
					innerPrjSettings.SetManeger(this);
					// ProjectSettinsControl shows the first argument in its right-hand grid and
					// the ProjectMode object in its left-hand grid.
					innerPrjSettings.SetProjectSettingsObject(_projectSettingService.ProjectSettings, _projectSettingService.ProjectSettings.ProjectMode);
					var settingsControl = new SettingsControl(CaeProjectLocalizationDictionary.ET_ProjectSettings.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_ProjectSettings.GetLocalizedString(), innerPrjSettings);
					settingsControl.CloseSettingsWindow += projectSettings_CloseSettingsWindow;
					list.Add(settingsControl);

					// The cable panel receives the three cable-related settings objects from the
					// project settings service.
					CableSettingsPanel panel = new CableSettingsPanel();
					panel.SetCableSettingsObject(_projectSettingService.CableSettings, _projectSettingService.CableGroomSettings, _projectSettingService.CableMarkSettings);
					var settingsConnectors = new SettingsControl(WireCommonLocalizationDictionary.TCP_WireCommon.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_ProjectSettings.GetLocalizedString(), panel);
					list.Add(settingsConnectors);

					var gx = new SettingsControl(ElectricaCoreLocalizationDictionary.ГХ_СП256_1325800_2016_.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_ProjectSettings.GetLocalizedString(), new GxSettingsPanel());
					list.Add(gx);

					var markersPanel = new MarkersSettingsControl(_markerManager);
					var markers = new SettingsControl(CadToolwareLocalizationDictionary.ET_MarkCollection.GetLocalizedString(), CaeProjectLocalizationDictionary.ET_ProjectSettings.GetLocalizedString(), markersPanel);
					markers.CloseSettingsWindow += (o, e) =>
					{
						// Marker collections are saved next to the project file: for a project at
						// Projects/Plant/plant.prj they go into Projects/Plant.
						_markerManager.SaveAtDirectory(Path.GetDirectoryName(_caeApplication.CurProject.Path));
					};
					list.Add(markers);
				}

				return list;
			}
		}

		/// <summary>
		/// Saves the project settings when the project settings window closes.
		/// </summary>
		private void projectSettings_CloseSettingsWindow(object sender, System.EventArgs e) => _projectSettingService.SaveProjectSettings();

		/// <summary>
		/// Saves the service settings when the marks window closes, because the marks panel edits
		/// them through the markable service.
		/// </summary>
		private void systemSettings_CloseSettingsWindow(object sender, System.EventArgs e) => _caeServiceSettingsManager.SaveSettings();

		/// <summary>
		/// Saves the height table when the height settings window closes.
		/// </summary>
		private void heightSettings_CloseSettingsWindow(object sender, System.EventArgs e) => _caeHeightManager.Save();

		/// <summary>
		/// Reached through the static factory set in Initialize. Only ElFider is accepted; any
		/// other feeder type, including null, throws with a localized message instead of returning
		/// a wrapper.
		/// </summary>
		CaeConnGroupFiderWrapper IEtFiderWrapperFactory.CreateFiderWrapper(CaeFider fider)
		{
			if (!(fider is ElFider))
				throw new System.Exception(ElectricaCoreLocalizationDictionary.НеверныйТипФидера_IEtFiderWrapperFactory_.GetLocalizedString());

			return new ElConnGroupFiderWrapper((ElFider)fider);
		}
	}
}
