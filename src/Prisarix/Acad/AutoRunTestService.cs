/*
 * Runs the automatic test suite unattended. At activation, finding AutoTestRun.xml in the user
 * data folder marks auto tests active, turns off user-experience prompts, makes the platform
 * silent and queues CW_AUTO_TEST after startup ends. StartUpTests reads the first row of that same
 * file as AutoRunTestSettings and points the test path service at its folders. It then runs all
 * tests, restores the previous test box path and passes the results to EndAutoTest. EndAutoTest
 * saves the report table and queues a quit, which on the Gem platform first closes the inactive
 * drawings.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Controls.UI.AutoTest;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.UserExperience;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad
{
	/// <summary>
	/// Настройки автоматического запуска тестов.
	/// </summary>
	public sealed class AutoRunTestSettings
	{
		/// <summary>
		/// Путь к папке с тестами
		/// </summary>
		[ColumnInfo(ColumnNumber = 1, Width = 100)]
		public string TestBoxPath { get; set; }

		/// <summary>
		/// Путь к файлу отчета
		/// </summary>
		[ColumnInfo(ColumnNumber = 2, Width = 100)]
		public string ReportPath { get; set; }

		/// <summary>
		/// Путь к временной папке с тестами
		/// </summary>
		[ColumnInfo(ColumnNumber = 3, Width = 100)]
		public string TempTestBoxPath { get; set; }

		/// <summary>
		/// Путь к логу
		/// </summary>
		[ColumnInfo(ColumnNumber = 4, Width = 100)]
		public string LogDir { get; set; }

		/// <summary>
		/// Старый путь к тестам
		/// </summary>
		public string OldTestBoxPath { get; set; }
	}
	/// <summary>
	/// AutoRunTestService
	/// </summary>
	[Utils.ComponentAttribute]
	public sealed class AutoRunTestService : CwComponent, IAutoRunTestService
	{
		private readonly IAcadArxService _acadArxService;
		private readonly IAcadCmdService _acadCmdService;
		private readonly IAutoTestPathService _autoTestPathService;
		private readonly IAutoTestRunner _autoTestRunner;
		private readonly IGlobVarsService _acadServicesGlobVars;
		private readonly IAcadWoLinker _acadServicesLinkService;
		/// <summary>
		/// The presence of this file in the user data folder enables auto-test mode, and its first
		/// row also supplies the run settings.
		/// </summary>
		private const string AutotestrunXml = "AutoTestRun.xml";
		/// <summary>
		/// AutoTestCommand
		/// </summary>
		public const string AutoTestCommand = "CW_AUTO_TEST";
		/// <summary>
		/// Report file name used in the user data folder when the settings give no report path.
		/// </summary>
		private const string AutotestreportXml = "AutoTestReport.xml";

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoRunTestService"/> class.
		/// </summary>
		/// <param name="acadArxService">The ACAD arx service.</param>
		/// <param name="acadCmdService">The ACAD command service.</param>
		/// <param name="autoTestRunner">The automatic test runner.</param>
		/// <param name="acadServicesGlobVars">The ACAD services glob vars.</param>
		/// <param name="acadServicesLinkService">The ACAD services link service.</param>
		/// <param name="autoTestPathService">The automatic test path service.</param>
		public AutoRunTestService(IAcadArxService acadArxService, IAcadCmdService acadCmdService,
			IAutoTestPathService autoTestPathService, IAutoTestRunner autoTestRunner,
			IGlobVarsService acadServicesGlobVars, IAcadWoLinker acadServicesLinkService)
		{
			Guard.ThrowIf.Argument.IsNull(autoTestRunner, nameof(autoTestRunner));
			Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
			Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
			Guard.ThrowIf.Argument.IsNull(autoTestPathService, nameof(autoTestPathService));
			Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
			Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));

			_acadArxService = acadArxService;
			_acadCmdService = acadCmdService;
			_autoTestPathService = autoTestPathService;
			_autoTestRunner = autoTestRunner;
			_acadServicesGlobVars = acadServicesGlobVars;
			_acadServicesLinkService = acadServicesLinkService;
		}

		/// <inheritdoc/>
		public override void Activate()
		{
			// DataPath is read from the globals service at this point, so the user data path must
			// already be available when Activate runs.
			if (System.IO.File.Exists(PathCombiner.Combine(DataPath, AutotestrunXml)))
			{
				IsActiveAutoTests = true;
				UserExperienceService.UseUserExperience = false;
				Startup.StartUpEnded += OnFistDocOpened;
				CwPlatform.Silent = true;
			}
		}

		private void OnFistDocOpened(object sender, EventArgs e)
		{
			_acadCmdService.SendStringToExecute($"{AutoTestCommand}\n");
		}

		/// <summary>
		/// StartUpTests
		/// </summary>
		public void StartUpTests()
		{
			_acadArxService.setSilentMode(true);
			var autoRunTestSetting = LoadSettings();
			string reporfFile = null;
			// Only TestBoxPath is saved and restored after the run; TempTestBoxPath and
			// SamplesProjectLogDir keep the values taken from the settings.
			var curPath = _autoTestPathService.TestBoxPath;
			// With no settings row the path service keeps its current paths and the report goes to
			// the default file.
			if (autoRunTestSetting != null)
			{
				_autoTestPathService.TestBoxPath = autoRunTestSetting.TestBoxPath;
				_autoTestPathService.TempTestBoxPath = autoRunTestSetting.TempTestBoxPath;
				_autoTestPathService.SamplesProjectLogDir = autoRunTestSetting.LogDir;
				reporfFile = autoRunTestSetting.ReportPath;
			}

			var report = _autoTestRunner.RunAllTests();

			_autoTestPathService.TestBoxPath = curPath;
			EndAutoTest(report, reporfFile);
		}

		private void EndAutoTest(IEnumerable<UnitTestResultRecord> report, string reportFile)
		{
			// Only a null report path falls back to the default file; an empty string from the
			// settings is passed on as it is.
			reportFile ??= PathCombiner.Combine(DataPath, AutotestreportXml);

			_acadServicesLinkService.CheckEvents();
			_acadServicesLinkService.CommandEnded();

			TableFile.Save<UnitTestResultRecord>(report, reportFile);

			// On Gem the LISP string closes every document that is not active without saving, then
			// runs quit with a yes answer; other platforms get a plain _QUIT.
			if (CwPlatform.CadPlatform == CadPlatform.Gem)
			{
				_acadCmdService.SendStringToExecute(
					"(vl-load-com)" +
					"(vlax-for dwg " +
					"(vla-get-Documents (vlax-get-acad-object))" +
					"(if (= (vla-get-active dwg) :vlax-false)" +
							"(vla-close dwg :vlax-false)" +
					"))" +
					"(command \"._quit\" \"_yes\")\n");
			}
			else
			{
				_acadCmdService.SendStringToExecute("_QUIT\n");
			}
		}

		private AutoRunTestSettings LoadSettings()
		{
			// Only the first row is used; an empty table yields null, which StartUpTests treats as
			// having no settings.
			return TableFile.Open<AutoRunTestSettings>(PathCombiner.Combine(DataPath, AutotestrunXml)).FirstOrDefault();
		}

		/// <summary>
		/// Read on every access, so each call sees the globals service's current user data path.
		/// </summary>
		private string DataPath => _acadServicesGlobVars.UserDataPath;

		/// <summary>
		/// Флаг активации автоматического запуска тестов. 
		/// При активации запуск тестов проходит автоматически.
		/// </summary>
		public bool IsActiveAutoTests { get; private set; }
	}
}
