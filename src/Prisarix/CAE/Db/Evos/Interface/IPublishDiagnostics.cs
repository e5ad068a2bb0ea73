/*
 * Collects export output from messages and payloads at an optional level, exceptions and merged
 * entries, and exposes the detailed entries, an Exception and a HasErrors flag.
 */
using Evos.Api.Model.Output;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IPublishDiagnostics
{
    void ToOutput(string message, OutputLevel level = default);

    void ToOutput(OutputPayload payload, OutputLevel level = default);

    void ToOutput(Exception exception);

    void MergeDiagnostics(IEnumerable<OperationOutputEntry> diagnostics);

    IReadOnlyList<OperationOutputEntry> DetailedOutput { get; }

    Exception Exception { get; }

    bool HasErrors { get; }    
}
