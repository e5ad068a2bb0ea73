using Evos.Api.Model.Output;
using System.Collections.Generic;
using System.Windows;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// Вывод диагностики в виде узлов дерева
/// </summary>
public interface IOutputLogService
{
    /// <summary>
    /// Context, title and levelFilter are optional; a null levelFilter passes no filter level.
    /// </summary>
    void ShowOutput(IReadOnlyList<OperationOutputEntry> diagnostics, ResourceDictionary xamlTemplates, object context = null, string title = null, OutputLevel? levelFilter = null);
}
