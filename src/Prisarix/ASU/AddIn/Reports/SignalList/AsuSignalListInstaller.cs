/*
 * Prepares the signal list report by pointing its config path at a file under the user data
 * folder. It then builds the document schema from the assembly holding the record class, unless a
 * schema with that name is already registered.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System.Reflection;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[Component]
public sealed class AsuSignalListInstaller : IAsuSignalListInstaller
{
    private readonly IGlobVarsService _globVars;
    public AsuSignalListInstaller(IGlobVarsService globVars)
    {
        Guard.ThrowIf.Argument.IsNull(globVars);
        _globVars = globVars;
    }

    public void Install()
    {
        // The path is set before the schema check, so it is assigned even when the schema already
        // exists.
        AsuSignalListReport.ConfigPath = OS.PathCombiner.Combine(_globVars.UserDataPath, @"Report\SignalList\SignalList.config");
        if (DocSchema.GetSchema(AsuSignalListReport.SchemaName) != null)
            return;
        AsuSignalListReport.CreateSchema([typeof(AsuSignalListRecord).Assembly]);
    }
}
