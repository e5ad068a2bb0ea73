namespace Prisarix.RbimExchange.Export.Services.Interfaces
{
    using System.Threading;
    using Data;
    using Import.ProgressWindow;

    /// <summary>
    /// Sends an export model through a named pipe with progress reporting.
    /// </summary>
    public interface IExportToPipeService
    {
        /// <summary>
        /// Отправляет модель Rbim файла
        /// </summary>
        /// <param name="model">Модель Rbim файла</param>
        /// <param name="token">Токен операции отправки модели</param>
        void ExportModel(Model model, ProgressWindow progressWindow, IProgressBar viewModel, CancellationToken token);
    }
}
