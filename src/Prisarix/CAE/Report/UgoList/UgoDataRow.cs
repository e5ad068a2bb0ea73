/*
 * Plain mutable holder for one list row: a row object, a note and description, and optional trace
 * details and pluggable text and data providers; it has no behavior.
 */
using Prisarix.CAE.Report.Ugo;

#nullable enable

// ReSharper disable once CheckNamespace
namespace Prisarix.CAE.Report.UgoList
{
    
public sealed class UgoDataRow
{
    public object? UgoObject { get; set; }
    public string? UgoNote { get; set; }
    public string? Description { get; set; }
    public bool IsTrace { get; set; }
    public string? TraceLayerName { get; set; }
    public IUgoListCustomDataProvider? CustomProvider { get; set; }
    public IAboveTraceTextCreator? AboveTraceTextCreator { get; set; }
}
}
