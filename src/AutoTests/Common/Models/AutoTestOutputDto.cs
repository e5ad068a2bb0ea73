/*
 * Result of an auto-test run: an operation result that defaults to Success carrying Unit, plus a
 * list of uncommitted-changes reports that starts empty.
 */
#pragma warning disable
using System.Collections.Generic;
using Evos.Api.Model.Output;

namespace AutoTests.Common.Models;

public sealed class AutoTestOutputDto {
    
    public OperationResult<Unit> Result { get; set; } = new( OperationResultState.Success, Unit.Value, null, null );
    public List<UncommittedChangesReportDto> Reports { get; set; } = new();
}
