/*
 * Contract for resolving a file path from a file name and writing a Model to it, with progress
 * reporting and cancellation.
 */
namespace Prisarix.RbimExchange.Export.Services.Interfaces
{
    using System.Threading;
    using Data;
    using Import.ProgressWindow;

    public interface IExportToFileService
    {
        bool TryGetPath(string fileName, out string filePath);

        void ExportModel(Model model, string filePath, IProgressBar viewModel, CancellationToken token);
    }
}
