/*
 * Represents the OPS project type that the studio lists and creates through its Project attribute.
 * It keeps the project path and the notifier conversion flag. Creating, opening, closing and
 * saving per-project settings are all passed on to an IOpsProjectSettingsService resolved from the
 * platform in the constructor. PrjPath is excluded from XML serialization; IsNotifierEsnConverted
 * is a public read-write property and is not excluded.
 */
using System.IO;
using System.Xml.Serialization;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.Core.Canals;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Module;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul
{
	[XmlInclude(typeof (OpsLoopSettings))]
	[Project(Name = "ОПС",
		Text = PlatformLocalizationDictionary.ПроектПоОПС,
		Category = PlatformLocalizationDictionary.ПроектПоОПС,
		Description = OpsAddinLocalizationDictionary.ПроектПоОПС,
		Creator = typeof(OpsProjectCreator),
		Icon = Images.wsprj,
		IconSmall = Images.wsprj16)]
	public sealed class OpsProject : CaeOpsScsProject
	{
		#region ---------- Fields -----------------

		private readonly IOpsProjectSettingsService _opsProjectSettingsService;

		private string _prjPath;

		#endregion

		#region ---------- Constructors -----------

		public OpsProject() : base()
		{
			_opsProjectSettingsService = CwPlatform.Resolve<IOpsProjectSettingsService>();
		}

		#endregion

		#region ---------- Methods ----------------

		public override string ToString()
		{
			return OpsAddinLocalizationDictionary.ПроектОПС.GetLocalizedString();
		}

		#endregion

		#region ---------- Properties -------------

		[XmlIgnore]
		public string PrjPath
		{
			get
			{
				return _prjPath;
			}
			set
			{
				// The first assignment always stores the value. Later ones store it only when the
				// full paths differ, so a path written another way that resolves to the same
				// location leaves the stored string unchanged.
				if (_prjPath == null || Path.GetFullPath(_prjPath) != Path.GetFullPath(value))
				{
					_prjPath = value;
				}
			}
		}

		public void CreateProjectSettings()
		{
			// The create, open and close methods each push PrjPath to the service before acting.
			// SaveProjectSettings does not, and relies on the path pushed last.
			_opsProjectSettingsService.PrjPath = PrjPath;
			_opsProjectSettingsService.CreateProjectSettings();
			_opsProjectSettingsService.IsProjectOpened = true;
		}

		public void OpenProjectSettings()
		{
			_opsProjectSettingsService.PrjPath = PrjPath;
			_opsProjectSettingsService.LoadProjectSettings();
			_opsProjectSettingsService.IsProjectOpened = true;
		}

		public void CloseProjectSettings()
		{
			_opsProjectSettingsService.PrjPath = PrjPath;
			_opsProjectSettingsService.SaveProjectSettings();
			// After closing, the service is marked as having no open project.
			_opsProjectSettingsService.IsProjectOpened = false;
		}

		public void SaveProjectSettings()
		{
			_opsProjectSettingsService.SaveProjectSettings();
		}

		public bool IsNotifierEsnConverted { get; set; }

		#endregion
	}
}
