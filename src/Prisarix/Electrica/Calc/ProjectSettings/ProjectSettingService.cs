/*
 * Holds the project's settings containers, persists each one as an XML file beside the current
 * project file, and answers cable length, rounding and calculation-mode queries from them.
 * LoadProjectSettings resets defaults, then takes one of two paths. If the legacy file named by
 * FileName exists, it is read, deleted, converted and saved as XML. Otherwise the XML files are
 * read, and missing ones are first copied in from the settings directory. After loading, the
 * earthing and switch supply modes are pushed to their services. Initialize publishes this
 * instance through static fields that cable classes read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.CAE;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Electrica.Calc.Enums;
using static Prisarix.OS;

using Guard;


namespace Prisarix.Electrica.Calc.ProjectSettings
{
	[Prisarix.Utils.ComponentAttribute]
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	public sealed class ProjectSettingService : CwComponent, IProjectSettingService
	{
		/// <summary>
		/// Path of the legacy settings file. When this file exists at load time, it is migrated and
		/// then deleted.
		/// </summary>
		public string FileName { get; set; } = string.Empty;

		public bool IsProjectOpened { get; set; }

		private ProjectSettingsContainer _projectSettings = new ProjectSettingsContainer();
		public ProjectSettingsContainer ProjectSettings
		{
			get { return _projectSettings; }
		}


		private readonly IElEarthingService _elEarthingService;
		private readonly IElSwitchCableSupplyModeService _elSwitchCableSupplyModeService;
		private readonly IMessageBox _messageBox;
		private readonly ICaeApplication _caeApplication;
		private readonly Prisarix.Studio.Core.IDirectories _directories;

		private GxlContainer _gxlContainer = new GxlContainer();
		public GxlContainer GxlContainer
		{
			get { return _gxlContainer; }
		}

		private CableMarkSettingsContainer _cableMarkSettings = new CableMarkSettingsContainer();
		public CableMarkSettingsContainer CableMarkSettings
		{
			get { return _cableMarkSettings; }
		}

		/// <summary>
		/// Holds legacy cable settings only. They feed the conversion into CableSettings and are
		/// never saved themselves.
		/// </summary>
		private CableSettingsContainer _cableSettingsOld = new CableSettingsContainer();

		private CableSettingsContainerNew _cableSettingsInner;
		public CableSettingsContainerNew CableSettings
		{
			// Created on first read, so CableSettings yields a container even before any load.
			get { return _cableSettingsInner ?? (_cableSettingsInner = new CableSettingsContainerNew()); ; }
			private set { _cableSettingsInner = value; }
		}

		private CableGroomSettingsContainer _cableGroomSettings = new CableGroomSettingsContainer();
		public CableGroomSettingsContainer CableGroomSettings
		{
			get { return _cableGroomSettings; }
		}

		public ProjectSettingService(IElEarthingService elEarthingService, IElSwitchCableSupplyModeService elSwitchCableSupplyModeService, IMessageBox messageBox,
			ICaeApplication caeApplication, Prisarix.Studio.Core.IDirectories directories)
		{
			Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
			Guard.ThrowIf.Argument.IsNull(elSwitchCableSupplyModeService, nameof(elSwitchCableSupplyModeService));
			Guard.ThrowIf.Argument.IsNull(elEarthingService, nameof(elEarthingService));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
			Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));

			_elEarthingService = elEarthingService;
			_elSwitchCableSupplyModeService = elSwitchCableSupplyModeService;
			_messageBox = messageBox;
			_caeApplication = caeApplication;
			_directories = directories;
		}

		public override void Initialize()
		{
			// These are static fields, so whichever service instance was initialized last is the
			// one the cable classes use.
			ElGroupCable.CableInfoService = this;
			Prisarix.SCS.ElControlPort.CableInfoService = this;
		}

		/// <summary>
		/// Unlike LoadProjectSettings, this skips the default reset, the legacy migration and the
		/// push of modes into the earthing and switch services.
		/// </summary>
		public void CreateProjectSettings()
		{
			LoadNewProjectSettings();
		}

		public void LoadProjectSettings()
		{
			// Defaults come first so that containers absent from the legacy file keep default
			// values. The Gx container and CableSettings are not reset here.
			_projectSettings.SetDefaultValues();
			_cableSettingsOld.SetDefaultValues();
			_cableGroomSettings.SetDefaultValues();
			_cableMarkSettings.SetDefaultValues();

			try
			{
				if (File.Exists(FileName))
				{
					LoadOldProjectSettings();
					// The legacy file is deleted before the XML files are written, so the next
					// load takes the XML branch.
					File.Delete(FileName);
					CableSettings = _cableSettingsOld == null ? new CableSettingsContainerNew() : new CableSettingsContainerNew(_cableSettingsOld);
					SaveProjectSettings();
				}
				else
					LoadNewProjectSettings();

				_elEarthingService.ProjectModeEarth = _projectSettings.ProjectMode.EarthingMode;
				_elSwitchCableSupplyModeService.SwitchSupplyMode = CableSettings.CabelProperties.SwitchSupplyMode;
				_projectSettings.OnLoad();
			}
			catch (Exception e)
			{
				// Any failure, including a missing current project, is logged with FileName
				// instead of being rethrown. Containers replaced before the failure stay replaced.
				string msg = String.Format(ElectricaCalcLocalizationDictionary.НеУдалосьЗагрузитьФайлКонфигурацийПроекта_0_.GetLocalizedString(), FileName);
				ExceptionLogger.Log(e, msg);
			}
		}

		private string GetFilePath(string filename)
		{
			// Settings files sit in the folder of the current project file. Both the project and
			// its folder pass a null guard first.
			string directoryName = Path.GetDirectoryName(CurrentProject.Path);
			Guard.ThrowIf.Variable.IsNull(directoryName);
			return PathCombiner.Combine(directoryName, filename);
		}

		private IProject CurrentProject
		{
			get
			{
				IProject project = _caeApplication.CurProject;
				Guard.ThrowIf.Variable.IsNull(project);
				return project;
			}
		}

		private static string ProjectSettingsFilename
		{
			get { return "projectsettings.xml"; }
		}

		private static string CableSettingsFilename
		{
			get { return "cablesettings.xml"; }
		}
		
		private static string GxFilename
		{
			get { return "gxsettings.xml"; }
		}

		private static string CableGroomSettingsFilename
		{
			get { return "cablegroomsettings.xml"; }
		}

		private static string CableMarkSettingsFilename
		{
			get { return "cablemarksettings.xml"; }
		}

		/// <summary>
		/// A missing file is copied in from the settings directory first. Only a
		/// FileNotFoundException from that copy yields a fresh T; other copy errors propagate.
		/// Callers guard the deserialized result with ??.
		/// </summary>
		private T LoadSettings<T>(string filename) where T : class, new()
		{
			string path = GetFilePath(filename);
			if (!File.Exists(path))
			{
				try
				{
					this._directories.CopyFileFromSettingsTo((path));
				}
				catch (FileNotFoundException)
				{
					return new T();
				}
			}

			XmlSerializer xs = new XmlSerializer(typeof(T));
			using (StreamReader sr = new StreamReader(path))
			{
				return xs.Deserialize(sr) as T;
			}
		}

		private void LoadNewProjectSettings()
		{
			_projectSettings = LoadSettings<ProjectSettingsContainer>(ProjectSettingsFilename) ?? new ProjectSettingsContainer();
			// A null result keeps the current CableSettings instead of replacing it.
			CableSettingsContainerNew tmp = LoadSettings<CableSettingsContainerNew>(CableSettingsFilename);
			if (tmp != null)
			{
				CableSettings = tmp;
			}
			_cableGroomSettings = LoadSettings<CableGroomSettingsContainer>(CableGroomSettingsFilename) ?? new CableGroomSettingsContainer();
			_cableMarkSettings = LoadSettings<CableMarkSettingsContainer>(CableMarkSettingsFilename) ?? new CableMarkSettingsContainer();
			_gxlContainer = LoadSettings<GxlContainer>(GxFilename) ?? new GxlContainer();
		}

		/// <summary>
		/// The legacy file holds a list of containers in any order. Each field takes the first list
		/// entry of its type and keeps its current value if there is none.
		/// </summary>
		private void LoadOldProjectSettings()
		{
			object oldObj;
			CaeSerializeCloner.LoadFromFile(FileName, out oldObj);

			List<object> typeList = oldObj as List<object>;
			if (typeList == null)
				return;

			SetContainer(ref _projectSettings, typeList);
			SetContainer(ref _cableSettingsOld, typeList);
			SetContainer(ref _gxlContainer, typeList);
			SetContainer(ref _cableGroomSettings, typeList);
			SetContainer(ref _cableMarkSettings, typeList);

			// Only a list of exactly two entries gets this correction; for longer lists, an
			// earthing mode of None is kept as read.
			if (typeList.Count == 2)
			{
				if (_projectSettings.ProjectMode.EarthingMode== EarthingModeEnum.None)
					_projectSettings.ProjectMode.EarthingMode=EarthingModeEnum.Tn;
			}
		}

		private static void SetContainer<T>(ref T container, IEnumerable<object> containerList) where T: class 
		{
			var tempContainer = containerList.OfType<T>().FirstOrDefault();
			if (tempContainer != null)
				container = tempContainer;
		}
		/// <summary>
		/// A missing project folder is ignored silently. Any other failure, such as denied write
		/// access, shows a localized warning naming the path, or the bare file name if the path
		/// could not be built.
		/// </summary>
		private void SaveSettings<T>(T container, string filename)
		{
			string path = null;
			try
			{
				path = GetFilePath(filename);
				XmlSerializer xs = new XmlSerializer(typeof(T));

				using (StreamWriter sw = new StreamWriter(path))
				{
					xs.Serialize(sw, container);
				}
			}
			catch (DirectoryNotFoundException)
			{

			}
			catch (Exception)
			{
				string msgError =
				String.Format(
					ElectricaCalcLocalizationDictionary.НеУдалосьЗаписатьФайлКонфигурацийПроекта_0_Возможно_отсутствуютПраваНаЗапись
						.GetLocalizedString(),
					path ?? filename);
				_messageBox.Show(msgError, Prisarix.PlatformLocalizationDictionary.Предупреждение, global::Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK, global::Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
			}
		}

		/// <summary>
		/// Each file's failure is handled inside SaveSettings, so one failed write does not stop
		/// the remaining files.
		/// </summary>
		public void SaveProjectSettings()
		{
			SaveSettings(_projectSettings, ProjectSettingsFilename);
			SaveSettings(CableSettings, CableSettingsFilename);
			SaveSettings(_gxlContainer, GxFilename);
			SaveSettings(_cableGroomSettings, CableGroomSettingsFilename);
			SaveSettings(_cableMarkSettings, CableMarkSettingsFilename);
		}

		/// <summary>
		/// An object's own additional length takes priority. An IAdditionalCableObject with no
		/// value set, or any other object, falls through to the per-type default.
		/// </summary>
		double IElCableAddLengthService.GetAddLength(IAcadObject obj)
		{
			if (obj is IAdditionalCableObject calcObj)
			{
				if (calcObj.AdditionalCableLength.HasValue)
					return calcObj.AdditionalCableLength.Value;
			}
			return ((IElCableAddLengthService)this).GetDefaultAddLength(obj);
		}

		/// <summary>
		/// Null objects and traces add no length. Other objects use the value CableSettings holds
		/// for their runtime type.
		/// </summary>
		double IElCableAddLengthService.GetDefaultAddLength(IAcadObject acadObj)
		{
			if (acadObj == null)
				return 0;

			if (acadObj is AcadTrace)
				return 0;

			return CableSettings.GetAddLength(acadObj.GetType());
		}

		double IElCableAddLengthService.GetCableSafeCoef()
		{
			return CableSettings.CabelProperties.ReserveCabelLengthCoeff;
		}

		double IElCableAddLengthService.GetCableSafeCoefToSpec()
		{
			return CableSettings.CabelProperties.ReserveCableLengthToSpecCoef;
		}
		/// <summary>
		/// Picks the rounding coefficient by the feeder's board type. Distribution boards and power
		/// racks have their own values. A missing group, a group that is not an ElFider, light and
		/// mixed boards, and any other type all use the group-cable value.
		/// </summary>
		public double GetPowerCableRoundCoef(ElGroupNet groupNet)
		{
			if (groupNet?.Group == null)
			{
				return CableSettings.CabelProperties.RoundGroupCables;
			}

			ElFider group = groupNet.Group as ElFider;
			if (group == null)
			{
				return CableSettings.CabelProperties.RoundGroupCables;
			}
			switch (group.BoardDistributionType)
			{
				case BoardDistributionType.DISTRIBUTION_BOARD:
					return CableSettings.CabelProperties.RoundDistributionCables;
				case BoardDistributionType.PowerRack:
					return CableSettings.CabelProperties.RoundPowerCables;
				case BoardDistributionType.LightBoard:
				case BoardDistributionType.Mixed:
					return CableSettings.CabelProperties.RoundGroupCables;
			}
			return CableSettings.CabelProperties.RoundGroupCables;
		}

		public double GetControlCableRoundCoef()
		{
			return CableSettings.CabelProperties.RoundControlCables;
		}
		/// <summary>
		/// Each mode flag tests the single PowerCalcMode value against one mode.
		/// </summary>
		bool IElSettingsProvider.IsSp
		{
			get { return ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.SP31_110; }
		}

		bool IElSettingsProvider.IsRtm
		{
			get { return ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.RTM; }
		}

		bool IElSettingsProvider.IsTep
		{
			get { return ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.TEP; }
		}

		/// <summary>
		/// The indices are read from whichever Gx container is current at call time, so they follow
		/// reloads.
		/// </summary>
		int IElSettingsProvider.RepairLightIndex
		{
			get { return this.GxlContainer.RepairLightIndex; }
		}

		int IElSettingsProvider.LightIndex
		{
			get { return this.GxlContainer.LightIndex; }
		}

		int IElSettingsProvider.CompensatorIndex
		{
			get { return this.GxlContainer.CompensatorGroup.Index; }
		}

		int IElSettingsProvider.SocketIndex
		{
			get { return this.GxlContainer.SocketIndex; }
		}
	}
}
