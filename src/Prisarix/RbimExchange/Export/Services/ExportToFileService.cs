/*
 * Lets the user choose an .rbim target path in a save dialog, then converts a Model to its
 * serializable form, serializes it to a string through the injected formatter, and hands the
 * string and path to the injected saver. Cancellation is checked after conversion and again after
 * serialization, so a cancelled export writes nothing. The final save step itself has no
 * cancellation check.
 */
using JetBrains.Annotations;
using Microsoft.Win32;
using Prisarix.RbimExchange.Export.Data;
using Prisarix.RbimExchange.Export.Extensions;
using Prisarix.RbimExchange.Export.Services.Interfaces;
using Prisarix.RbimExchange.Import.ProgressWindow;
using Prisarix.RbimExchange.Resources;
using Prisarix.RbimSerializer.Interfaces;
using System.Threading;

namespace Prisarix.RbimExchange.Export.Services
{
    public sealed class ExportToFileService : IExportToFileService
    {
        [NotNull] private readonly IModelToFileSaver _modelFileSaver;
        [NotNull] private readonly IModelFormatter _modelFormatter;
        /// <summary>
        /// Dialog filter: the display text goes before the bar and the file pattern after it, so
        /// only *.rbim files are listed.
        /// </summary>
        [NotNull] private const string SaveFileDialogFilter = "BIM files (*.rbim) | *.rbim";

        public ExportToFileService([NotNull] IModelToFileSaver modelToFileSaver, [NotNull] IModelFormatter modelFormatter)
        {
            Guard.ThrowIf.Argument.IsNull(modelToFileSaver, "modelToFileSaver");
            Guard.ThrowIf.Argument.IsNull(modelFormatter, "modelFormatter");

            _modelFileSaver = modelToFileSaver;
            _modelFormatter = modelFormatter;
        }

        public bool TryGetPath(string fileName, out string filePath)
        {
            var saveDialog = new SaveFileDialog
            {
                Filter = SaveFileDialogFilter,
                FileName = fileName
            };

            bool? dialogResult = saveDialog.ShowDialog();

            // filePath is set whatever the dialog returns, so callers should use it only when the
            // method returns true.
            filePath = saveDialog.FileName;

            // ShowDialog returns a nullable bool; a null result is counted as no path chosen.
            return dialogResult ?? false;
        }

        public void ExportModel(Model model, string filePath, IProgressBar viewModel, CancellationToken token)
        {
            Guard.ThrowIf.Argument.IsNull(model, "model");
            Guard.ThrowIf.Argument.IsNullOrEmpty(filePath, "filePath");
            Guard.ThrowIf.Argument.IsNull(viewModel, "viewModel");

            var serializableModel = model.ToSerializableModel(viewModel, token);
            // A null conversion result is handled like cancellation: nothing is serialized or
            // saved.
            if (token.IsCancellationRequested || serializableModel is null)
            {
                return;
            }

            string modelData = _modelFormatter.Serialize(serializableModel);
            if (token.IsCancellationRequested)
            {
                return;
            }

            // The progress message changes just before the write, which runs to completion once
            // started.
            viewModel.Message = Strings.ЭкспортМоделиВФайл;

            _modelFileSaver.Save(modelData, filePath);
        }
    }
}
