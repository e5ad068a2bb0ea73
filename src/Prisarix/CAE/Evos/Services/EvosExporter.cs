/*
 * Exports the current project's generated Evos exchange model either to a user-chosen file or to a
 * collaboration server over HTTP. Both public entry points go through ExecuteExport. It hides the
 * main form, runs an optional pre-step and asks the model generator for a model. It then reports
 * unset properties, hands the model to a per-target action, and finally reports the outcome and
 * restores the form. SilentMode lives on the model generator; here it suppresses result reporting,
 * makes exceptions without a publish context propagate, and forces server diagnostics into the
 * output. EvosGenerateModelResult keeps the last generation result for callers after an export.
 */
using Evos.Api.Model;
using Evos.Api.Model.Serialization.Interfaces;
using Prisarix.Acad.Settings;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.CAE.Project;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE.Evos.Services
{
	[Component(Singletone = false)]
	internal sealed class EvosExporter : IEvosExporter
	{
		private readonly IFileDialog _fileDialog;
		private readonly ICaeApplication _caeApplication;
		private readonly ICursor _cursor;
		private readonly ICrossProductSettingsService _crossProductSettingsService;
		private readonly IEvosServerProvider _evosServerProvider;
		private readonly IEvosUnsetPropertiesReporter _unsetPropertiesReporter;
		private readonly IEvosExportResultReporter _resultReporter;
		private readonly IEvosModelGenerator _modelGenerator;
		private readonly IExchangeModelSerializer _publishModelSerializer;
		private readonly IEvosApiDefaultCancellationTokenSourceProvider _evosApiDefaultCancellationTokenSourceProvider;

		/// <summary>
		/// Set by HideMainForm and read by RestoreMainForm, so the form is shown again only if it
		/// was visible before the export; each export overwrites it.
		/// </summary>
		private bool _mainFormWasVisible;

		/// <summary>
		/// Reads and writes the generator's flag directly, so setting it here also changes the
		/// generator's behaviour.
		/// </summary>
		public bool SilentMode
		{
			get => _modelGenerator.SilentMode;
			set => _modelGenerator.SilentMode = value;
		}


		public EvosExporter(IFileDialog fileDialog,
			ICaeApplication caeApplication,
			ICursor cursor,
			ICrossProductSettingsService crossProductSettingsService,
			IEvosServerProvider evosServerProvider,
			IEvosUnsetPropertiesReporter unsetPropertiesReporter,
			IEvosExportResultReporter resultReporter,
			IEvosModelGenerator modelGenerator,
			IExchangeModelSerializer publishModelSerializer,
			IEvosApiDefaultCancellationTokenSourceProvider evosApiDefaultCancellationTokenSourceProvider)
		{
			// Every dependency is required; a null argument fails construction before any field is
			// assigned.
			Guard.ThrowIf.Argument.IsNull(fileDialog);
			Guard.ThrowIf.Argument.IsNull(caeApplication);
			Guard.ThrowIf.Argument.IsNull(cursor);
			Guard.ThrowIf.Argument.IsNull(crossProductSettingsService);
			Guard.ThrowIf.Argument.IsNull(evosServerProvider);
			Guard.ThrowIf.Argument.IsNull(unsetPropertiesReporter);
			Guard.ThrowIf.Argument.IsNull(resultReporter);
			Guard.ThrowIf.Argument.IsNull(modelGenerator);
			Guard.ThrowIf.Argument.IsNull(publishModelSerializer);
			Guard.ThrowIf.Argument.IsNull(evosApiDefaultCancellationTokenSourceProvider);

			_fileDialog = fileDialog;
			_caeApplication = caeApplication;
			_crossProductSettingsService = crossProductSettingsService;
			_evosServerProvider = evosServerProvider;
			_unsetPropertiesReporter = unsetPropertiesReporter;
			_cursor = cursor;
			_resultReporter = resultReporter;
			_modelGenerator = modelGenerator;
			_publishModelSerializer = publishModelSerializer;
			_evosApiDefaultCancellationTokenSourceProvider = evosApiDefaultCancellationTokenSourceProvider;
		}

		public async CadTask ExportToFile()
		{
			var project = _caeApplication.CurProject;
			Guard.ThrowIf.Variable.IsNull(project);

			var optionsQuery = new EvosGeneratorUserOptionsQuery(_fileDialog, project.Name);
			// On a false result the export stops before the main form is hidden or any model is
			// generated, and a fatal error is reported instead.
			if (!optionsQuery.QueryOptions())
			{
				_resultReporter.ReportFatalError(GalmeriaEvosToolsLocalizationDictionary.СозданиеМоделиОтменено.GetLocalizedString());
				return;
			}

			// No pre-step is needed for a file. The save action ignores the publish context and
			// yields Exported unless Serialize throws, in which case ExecuteExport's handler runs
			// and the outcome stays Failed.
			await ExecuteExport(
				null,
				(_, model) =>
				{
					Save(model, optionsQuery.FilePath);
					return CadTask.FromResult(EvosExportOutcome.Exported);
				});
		}

		public async CadTask ExportToHttp()
		{
			// The server is started before the model is generated, so a launch failure is caught
			// by ExecuteExport while there is no publish context yet.
			await ExecuteExport(
				EnsureServerStarted,
				SendToHttp);
		}

		/// <summary>
		/// Reset to null at the start of each export, so it stays null when the export fails before
		/// generation returns.
		/// </summary>
		public EvosGenerateModelResult EvosGenerateModelResult { get; private set; }

		private async CadTask EnsureServerStarted()
		{
			using (_cursor.SetCursor(Cursors.Wait))
			{
				// Resumes on the CAD thread before the wait cursor scope is disposed.
				await _evosServerProvider.EvosServerLauncher.EnsureServerStarted().ContinueOnCadThread();
			}
		}

		private async CadTask ExecuteExport(Func<CadTask> preGenerateAction, Func<IPublishContext, IReadOnlyExchangeModel, CadTask<EvosExportOutcome>> processModelAction)
		{
			// Starts as Failed, so every path that does not reach processModelAction is reported
			// as a failure: a null or unsuccessful generation result, or an exception.
			EvosExportOutcome outcome = EvosExportOutcome.Failed;
			EvosGenerateModelResult = null;

			try
			{
				HideMainForm();

				// A null pre-step is replaced by an already completed task so the await is
				// uniform.
				await (preGenerateAction?.Invoke() ?? CadTask.CompletedTask);

				EvosGenerateModelResult = await _modelGenerator.TryGenerate();

				// The property pattern also rejects a null result.
				if (EvosGenerateModelResult is { Success: true })
				{
					_unsetPropertiesReporter.Report(EvosGenerateModelResult.PublishContext);
					outcome = await processModelAction(EvosGenerateModelResult.PublishContext, EvosGenerateModelResult.Model);
				}
			}
			catch (Exception ex)
			{
				// Passes a publish context only if generation got far enough to return one.
				HandleException(ex, EvosGenerateModelResult?.PublishContext);
			}
			finally
			{
				// Runs even when HandleException rethrows in silent mode, so the main form is
				// still restored; ReportResult itself returns early in silent mode.
				ReportResult(outcome, EvosGenerateModelResult?.PublishContext);
				RestoreMainForm();
			}
		}

		/// <summary>
		/// Sends an exception to the publish context output when one exists. Without a context it
		/// is rethrown in silent mode so the caller sees it, and logged otherwise.
		/// </summary>
		private void HandleException(Exception ex, IPublishContext publishContext)
		{
			if (publishContext != null)
			{
				publishContext.Output.ToOutput(ex);
			}
			else if (SilentMode)
			{
				throw ex;
			}
			else
			{
				ExceptionLogger.Log(ex);
			}
		}

		private void ReportResult(EvosExportOutcome outcome, IPublishContext publishContext)
		{
			if (SilentMode)
			{
				return;
			}

			switch (outcome)
			{
				case EvosExportOutcome.Exported:
					_resultReporter.ReportSuccess(publishContext);
					break;
				case EvosExportOutcome.ExportedWithoutChanges:
					_resultReporter.ReportSuccessWithoutChanges(publishContext);
					break;
				case EvosExportOutcome.Failed:
				default:
					// For failures, errors collected in the context are reported when possible;
					// the generic fatal message appears only when TryReportErrors returns false.
					if (!_resultReporter.TryReportErrors(publishContext))
					{
						_resultReporter.ReportFatalError(GalmeriaEvosToolsLocalizationDictionary.НеУдалосьВыполнитьЭкспорт.GetLocalizedString());
					}

					break;
			}
		}

		private void HideMainForm()
		{
			// Null-conditional access covers a missing studio or main form; the form then counts
			// as not visible and nothing is hidden.
			_mainFormWasVisible = CaeAddin.Studio?.MainForm?.Visible == true;
			CaeAddin.Studio?.MainForm?.Hide();
		}

		private void RestoreMainForm()
		{
			if (_mainFormWasVisible)
			{
				CaeAddin.Studio?.MainForm?.Show();
			}
		}

		private void Save(IReadOnlyExchangeModel publishModel, string filePath)
		{
			Guard.ThrowIf.Argument.IsNull(publishModel);
			_publishModelSerializer.Serialize(publishModel, filePath);
		}

		private async CadTask<EvosExportOutcome> SendToHttp(IPublishContext publishContext, IReadOnlyExchangeModel publishModel)
		{
			// Both the wait cursor and the default token source live only for the duration of the
			// post.
			using (_cursor.SetCursor(Cursors.Wait))
			using (var defaultCancellationTokenSource = _evosApiDefaultCancellationTokenSourceProvider.CreateDefaultTokenSource())
			{
				var pushResult = await _evosServerProvider.EvosApiClient.PostCollabDtr(
					_crossProductSettingsService.EvosCollaborationServerUrl,
					_crossProductSettingsService.EvosCollaborationServerProject,
					_crossProductSettingsService.EvosCollaborationServerBranch,
					publishModel,
					_publishModelSerializer,
					defaultCancellationTokenSource.Token).ContinueOnCadThread();

				if (pushResult != null)
				{
					// Diagnostics are merged when running silently, or when the push failed or
					// carried an exception; a null result merges nothing.
					if (SilentMode || !pushResult.Succeeded || pushResult.Exception != null)
					{
						publishContext.Output.MergeDiagnostics(pushResult.Diagnostics);
					}
				}

				return ToOutcome(pushResult);
			}
		}

		/// <summary>
		/// Worked cases: a null or unsuccessful result gives Failed. Success with state NoChanges
		/// gives ExportedWithoutChanges. Success with a null Value or any other state gives
		/// Exported.
		/// </summary>
		private static EvosExportOutcome ToOutcome(global::Evos.Api.Model.Output.OperationResult<global::Evos.Api.CollaborationRepository.PublishResult> pushResult) => pushResult is { Succeeded: true }
			? pushResult.Value?.State == global::Evos.Api.CollaborationRepository.PublishState.NoChanges
				? EvosExportOutcome.ExportedWithoutChanges
				: EvosExportOutcome.Exported
			: EvosExportOutcome.Failed;
	}
}
