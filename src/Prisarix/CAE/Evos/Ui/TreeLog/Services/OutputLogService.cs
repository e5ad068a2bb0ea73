/*
 * Turns a list of operation output entries into root tree nodes and shows them in a modal log
 * tree. The dispatcher builds each node, picking a builder by payload type. Entries that are null,
 * that the level filter excludes, or whose builder returns null are dropped. When no nodes remain,
 * no window is opened.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

[Component]
public class OutputLogService : IOutputLogService
{
    private readonly ILogTree _logTree;
    private readonly IOutputNodeDispatcher _outputNodeDispatcher;
    
    public OutputLogService(
        ILogTree logTree,
        IOutputNodeDispatcher outputNodeDispatcher)
    {
        Guard.ThrowIf.Argument.IsNull(logTree, nameof(logTree));
        Guard.ThrowIf.Argument.IsNull(outputNodeDispatcher, nameof(outputNodeDispatcher));
        _logTree = logTree;
        _outputNodeDispatcher = outputNodeDispatcher;
    }
    
    public void ShowOutput(
        IReadOnlyList<OperationOutputEntry> diagnostics,
        System.Windows.ResourceDictionary xamlTemplates,
        object? context = null,
        string? title = null,
        OutputLevel? levelFilter = null)
    {
        Guard.ThrowIf.Argument.IsNull(xamlTemplates, nameof(xamlTemplates));
        Guard.ThrowIf.Argument.IsNull(diagnostics, nameof(diagnostics));

        var rootNodes = new ObservableCollection<TreeLogNode>();

        foreach (var entry in diagnostics)
        {
            if (entry is null) continue;
            
            // The filter keeps only entries whose level equals it exactly; it does not include
            // other levels.
            if (levelFilter != null && entry.Level != levelFilter.Value) 
                continue;
            
            var node = _outputNodeDispatcher.Build(entry.Payload, entry.Level, context);
            
            if (node == null) continue;

            rootNodes.Add(node);
        }

        if (!rootNodes.Any()) return;

        // A null title is shown as an empty string.
        _logTree.ShowDialog(rootNodes, xamlTemplates, title ?? string.Empty);
    }
    
    
}
