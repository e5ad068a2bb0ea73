/*
 * Adapts one project check to the checks window. When Check runs, it asks the shared run for that
 * check's faults, turns each fault into an error object, and sets the error count to the number of
 * faults.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;

namespace Prisarix.ASU.AddIn.Checks;

/// <summary>
/// Частная проверка по схеме проекта для окна проверок.
/// </summary>
public sealed class AsuProjectCheck : CaeBaseCheck
{
    private readonly AsuCheckRun _run;
    private readonly ProjectCheck _check;

    public AsuProjectCheck(IAcadNet net, AsuCheckRun run, ProjectCheck check) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(run);
        Guard.ThrowIf.Argument.IsNull(check);
        _run = run;
        _check = check;
        Text = check.Title;
        NameOfCheck = check.Description;
    }

    protected override void Check()
    {
        var faults = _run.FaultsOf(_check);
        ErrorList.AddRange(faults.Select(ErrorOf));
        CountErrorObject = faults.Length;
    }

    /// <summary>
    /// A fault tied to a record also carries the record's database id and type; the cast throws if
    /// the record does not implement IDbIdProvider.
    /// </summary>
    private static CaeCheckErrorObj ErrorOf(ProjectFault fault) =>
        fault.Record is { } record
        ? new CaeCheckErrorObj(fault.Message)
        {
            DataBaseErrorObjectId = ((IDbIdProvider)record).DbId,
            DataObjType = record.GetType()
        }
        : new CaeCheckErrorObj(fault.Message);
}
