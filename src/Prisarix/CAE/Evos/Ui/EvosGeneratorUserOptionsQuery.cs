/*
 * Asks the user where to save a ".ser" data file, offering the project name as the default. It
 * then normalises the extension and deletes any existing file at that path. It exposes the result
 * through FilePath, which only holds a path after QueryOptions has returned true.
 */
namespace Prisarix.CAE.Evos.Ui
{
    using System.IO;
    using Utils;
using Prisarix.Utils;

    public sealed class EvosGeneratorUserOptionsQuery : IEvosGeneratorUserOptionsQuery
    {
        private readonly IFileDialog _fileDialog;
        private readonly string _projectName;

        public EvosGeneratorUserOptionsQuery(IFileDialog fileDialog, string projectName)
        {
            Guard.ThrowIf.Argument.IsNull(fileDialog, nameof(fileDialog));
            Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));

            _fileDialog = fileDialog;
            _projectName = projectName;
        }

        public bool QueryOptions()
        {
            // Returns false when the dialog is cancelled or the name is empty. FilePath keeps its
            // previous value in that case.
            if (!_fileDialog.ShowSaveDialog(
                    out string fileName,
                    out _,
                    "Evos data file (*.ser)|*.ser",
                    _projectName)
                || string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            FilePath = GetIfcFileName(fileName);
            // Any file already at the chosen path is removed before reporting success, so whatever
            // writes FilePath next starts without an old file.
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }

            return true;
        }

        /// <summary>
        /// Appends ".ser" unless the path already ends with it, compared case-insensitively. For
        /// example, "model" becomes "model.ser", while "MODEL.SER" is returned unchanged.
        /// </summary>
        private static string GetIfcFileName(string path)
        {
            const string fileExtension = ".ser";
            if (!path.EndsWith(fileExtension, System.StringComparison.OrdinalIgnoreCase))
            {
                path += fileExtension;
            }

            return path;
        }

        public string FilePath { get; private set; }
    }
}
