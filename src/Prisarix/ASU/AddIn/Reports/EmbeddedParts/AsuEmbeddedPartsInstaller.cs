/*
 * Prepares the embedded parts report. It points the report's static config path at a file under
 * the user data folder, then builds the document schema unless one with the report's name already
 * exists. Because the path is assigned before that check, every call sets it, including later
 * calls that skip schema creation.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[Component]
public sealed class AsuEmbeddedPartsInstaller : IAsuEmbeddedPartsInstaller
{
    private readonly IGlobVarsService _globVars;
    public AsuEmbeddedPartsInstaller(IGlobVarsService globVars)
    {
        Guard.ThrowIf.Argument.IsNull(globVars, nameof(globVars));
        _globVars = globVars;
    }
    public void Install()
    {
        AsuEmbeddedPartsReport.ConfigPath = OS.PathCombiner.Combine(_globVars.UserDataPath, @"Report\EmbeddedParts\EmbeddedParts.config");
        if (DocSchema.GetSchema(AsuEmbeddedPartsReport.SchemaName) is not null)
        {
            return;
        }
        // The schema is built from the assembly that holds the record type, where the table and
        // field attributes are applied.
        AsuEmbeddedPartsReport.CreateSchema([typeof(AsuEmbeddedPartsRecord).Assembly]);
    }
}
