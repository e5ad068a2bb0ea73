/*
 * Collects publish messages as output entries and remembers the last exception reported. HasErrors
 * is true when an exception was recorded or when any entry has Error level. An exception is logged
 * as an Error entry carrying its message and is also stored, with a later one replacing the
 * earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Models;

public sealed class PublishDiagnostics : IPublishDiagnostics
{
    #region Fields

    private readonly List<OperationOutputEntry> _entries = [];

    #endregion // Fields

    #region Properties

    /// <summary>
    /// Returns the live list, so callers see entries added later.
    /// </summary>
    public IReadOnlyList<OperationOutputEntry> DetailedOutput => _entries;

    public Exception? Exception { get; private set; }

    public bool HasErrors
    {
        get
        {
            // A stored exception short-circuits the entry scan.
            if (Exception != null)
            {
                return true;
            }
            // For example, entries at Information and Warning only give false, while a single
            // Error entry gives true.
            return _entries.Any(entry => entry.Level == OutputLevel.Error);
        }
    }

    #endregion  // Properties

    #region Methods

    public void ToOutput(string message, OutputLevel level = OutputLevel.Information)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        _entries.Report( message, level);
    }

    public void ToOutput(OutputPayload payload, OutputLevel level = OutputLevel.Information)
    {
        Guard.ThrowIf.Argument.IsNull(payload);
        _entries.Report( payload, level);
    }

    public void ToOutput(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        _entries.Report(exception.Message, OutputLevel.Error);
        // Overwrites any earlier exception, so only the most recent one is kept.
        Exception = exception;
    }

    public void MergeDiagnostics(IEnumerable<OperationOutputEntry> diagnostics)
    {
        Guard.ThrowIf.Argument.IsNull(diagnostics);

        // Appends entries as given, and merged Error entries count toward HasErrors.
        _entries.AddRange(diagnostics);
    }

    #endregion // Methods
}
