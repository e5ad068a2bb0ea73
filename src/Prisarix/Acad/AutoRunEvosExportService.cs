/*
 * Runs an unattended export. At activation, the mere existence of a fixed context file puts the
 * platform into silent mode with user-experience prompts off, and queues CW_EVOS_AUTO_EXPORT once
 * startup ends. RunAutoExport reads that same file and then takes one of two paths: in stress test
 * mode it records only a note, otherwise it opens the project, copies the collaboration server
 * settings and runs the HTTP export synchronously. In both cases it then saves the diagnostics as
 * JSON, or logs them if no path is given, and queues _QUIT. The exporter's SilentMode and the
 * server provider's IsHttp flag are changed only around the export call and restored in a finally
 * block.
 */
using AutoTests.Common.Models;
using AutoTests.Common.Tools;
using Evos.Api.Model.Output;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.ModuleBase;
using Prisarix.Platform.UserExperience;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Prisarix.Acad
{
	/// <summary>
	/// AutoRunEvosExportService
	/// </summary>
	[ComponentAttribute]
	public sealed class AutoRunEvosExportService : CwComponent, IAutoRunEvosExportService
	{
		private readonly IAcadHighlightManager _highlightManager;
		private readonly IEvosExporter _evosExporter;
		private readonly ICrossProductSettingsService _settingsService;
		private readonly IEvosServerProvider _evosServerProvider;
		private readonly IAcadCmdService _acadCmdService;

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoRunEvosExportService"/> class.
		/// </summary>
		/// <param name="highlightManager">Highlight manager.</param>
		/// <param name="evosExporter">Evos exporter.</param>
		/// <param name="settingsService">Service for managing cross product settings.</param>
		/// <param name="evosServerProvider">Evos server provider.</param>
		/// <param name="acadCmdService">Acad command service.</param>
		public AutoRunEvosExportService(IAcadHighlightManager highlightManager, IEvosExporter evosExporter,
			ICrossProductSettingsService settingsService, IEvosServerProvider evosServerProvider, IAcadCmdService acadCmdService)
		{
			Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));
			Guard.ThrowIf.Argument.IsNull(evosExporter, nameof(evosExporter));
			Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
			Guard.ThrowIf.Argument.IsNull(evosServerProvider, nameof(evosServerProvider));
			Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));

			this._highlightManager = highlightManager;
			this._evosExporter = evosExporter;
			this._settingsService = settingsService;
			this._evosServerProvider = evosServerProvider;
			this._acadCmdService = acadCmdService;
		}

		/// <inheritdoc/>
		public override void Activate()
		{
			// Only the file's existence is checked here; its contents are read later in
			// RunAutoExport.
			if (File.Exists("c:\\ProgramData\\Prisarix\\AutoTestContext.json"))
			{
				_evosServerProvider.IsActiveEvosAutoTests = true;
				UserExperienceService.UseUserExperience = false;
				// The command is sent from the StartUpEnded handler instead of from here, so it is
				// issued only after that event fires.
				Startup.StartUpEnded += OnFirstDocOpened;
				CwPlatform.Silent = true;
			}
		}

		private void OnFirstDocOpened(object sender, EventArgs e)
		{
			// The trailing newline ends the command string so it executes.
			_acadCmdService.SendStringToExecute("CW_EVOS_AUTO_EXPORT\n");
		}

		/// <inheritdoc/>
		public void RunAutoExport()
		{
			// Both locals are declared outside the try so the finally block can use whatever was
			// obtained before a failure: a null context gives a null output path, and a null
			// output means nothing is saved.
			AutoTestContext autoTestContext = null;
			IPublishDiagnostics output = null;

			try
			{
				autoTestContext = JsonUtils.ReadJson<AutoTestContext>("c:\\ProgramData\\Prisarix\\AutoTestContext.json");

				if (autoTestContext == null)
				{
					// Turning a null read into an exception sends it through the catch block, so
					// the failure is recorded in the output and the run still reaches _QUIT.
					throw new InvalidOperationException(
						"Failed to load AutoTestContext from c:\\ProgramData\\Prisarix\\AutoTestContext.json");
				}

				// In stress test mode no project is opened and nothing is exported, but a
				// diagnostics object with a note is created so a result file is still written.
				if (autoTestContext.IsStressTestMode)
				{
					_highlightManager.AcadConsolePrint("**** Running in stress test mode, NO EXPORT. ****\n");
					output = new PublishDiagnostics();
					output.ToOutput("Stress test mode");
				}
				else
				{
					Guard.ThrowIf.Variable.IsNull(Studio.Studio.Instance.Workspace, nameof(Studio.Studio.Instance.Workspace));

					Studio.Studio.Instance.Workspace.Open(autoTestContext.AutoTestStepConfig.ProjectPath);

					// Success of Open is judged by IsOpened afterwards; a project that did not
					// open becomes an exception carrying its path.
					if (!Studio.Studio.Instance.Workspace.IsOpened)
					{
						throw new InvalidOperationException($"Failed to open project: {autoTestContext.AutoTestStepConfig.ProjectPath}");
					}

					// All three collaboration values are checked before any is copied, so a null
					// in the last one cannot leave the settings service partly updated.
					Guard.ThrowIf.Field.IsNull(autoTestContext.CollaborationClientConfig.ServerUrl,
						nameof(autoTestContext.CollaborationClientConfig.ServerUrl));
					Guard.ThrowIf.Field.IsNull(autoTestContext.CollaborationClientConfig.ServerProject,
						nameof(autoTestContext.CollaborationClientConfig.ServerProject));
					Guard.ThrowIf.Field.IsNull(autoTestContext.CollaborationClientConfig.ServerBranch,
						nameof(autoTestContext.CollaborationClientConfig.ServerBranch));

					_settingsService.EvosCollaborationServerUrl = autoTestContext.CollaborationClientConfig.ServerUrl;
					_settingsService.EvosCollaborationServerProject = autoTestContext.CollaborationClientConfig.ServerProject;
					_settingsService.EvosCollaborationServerBranch = autoTestContext.CollaborationClientConfig.ServerBranch;

					// The current flag is kept so the finally block can restore it whether the
					// export returns or throws.
					var isHttp = _evosServerProvider.IsHttp;

					try
					{
						_evosExporter.SilentMode = true;
						_evosServerProvider.IsHttp = false;
						
						// Blocking on the task makes the export result available before the output
						// is read and the quit command is queued.
						_evosExporter.ExportToHttp().GetAwaiter().GetResult();

						// The null-conditional chain yields null when the exporter has no result
						// or no publish context; TrySaveOutput then writes nothing.
						output = _evosExporter.EvosGenerateModelResult?.PublishContext?.Output;
					}
					finally
					{
						_evosExporter.SilentMode = false;
						_evosServerProvider.IsHttp = isHttp;
					}
				}
			}
			catch (Exception ex)
			{
				_highlightManager.AcadConsolePrint($"Error during auto-export: {ex.Message}\n");
				// If the export had already produced output, the exception is appended to it;
				// otherwise a new diagnostics object holds the exception alone.
				output ??= new PublishDiagnostics();
				output.ToOutput(ex);
			}
			finally
			{	
				// This runs after both success and a caught failure, so the result is saved or
				// logged and _QUIT is queued either way; without a context the path is null and
				// TrySaveOutput falls back to logging.
				TrySaveOutput(output, autoTestContext?.AutoTestStepConfig?.OutputPath);
				_acadCmdService.SendStringToExecute("_QUIT\n");
			}
		}

		/// <inheritdoc/>
		public bool IsActiveEvosAutoTests => _evosServerProvider.IsActiveEvosAutoTests;

		/// <summary>
		/// A non-blank path receives the DTO as a JSON file; with no path the serialized DTO is
		/// wrapped in an exception and sent to the exception logger so the result is still visible;
		/// a null output produces neither.
		/// </summary>
		private void TrySaveOutput(IPublishDiagnostics output, string path)
		{
			// No output at all - nothing to report.
			if (output == null)
			{
				return;
			}

			var outputDto = BuildOutputDto(output);

			if (!string.IsNullOrWhiteSpace(path))
			{
				JsonUtils.SaveJson(outputDto, path);

				return;
			}

			var outputJson = JsonUtils.Serialize(outputDto);

			ExceptionLogger.Log(
				new Exception($"AutoRunEvosExportService produced an output, but AutoTestContext.AutoTestStepConfig.OutputPath is not specified. Output was: {outputJson}"));
		}

		/// <summary>
		/// Replays each detailed entry into an operation log by message and level, and also
		/// collects entries whose payload is an uncommitted-changes report into Reports. The result
		/// is faulted when the diagnostics carry an exception and otherwise is built from the log
		/// alone.
		/// </summary>
		private static AutoTestOutputDto BuildOutputDto(IPublishDiagnostics original)
		{
			var outputDto = new AutoTestOutputDto();
			var log = new List<OperationOutputEntry>();

			foreach (var entry in original.DetailedOutput)
			{
				log.Report(entry.Message, entry.Level);

				if (entry.Payload is UncommittedChangesReportDto report)
				{
					outputDto.Reports.Add(report);
				}
			}

			outputDto.Result = original.Exception != null ? log.ToFaultedResult(original.Exception) : log.ToOperationResult();

			return outputDto;
		}
	}
}
