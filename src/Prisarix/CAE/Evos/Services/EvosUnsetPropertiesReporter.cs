using Evos.Api.Model.Output;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

/// <summary>
/// Writes the properties export result of each object to the publish output,
/// one entry per object.
/// </summary>
[Component(
    Interface = typeof(IEvosUnsetPropertiesReporter),
    Lifetime = LifeTime.PerCall)]
internal sealed class EvosUnsetPropertiesReporter : IEvosUnsetPropertiesReporter
{
    public void Report(IPublishContext publishContext)
    {
        Guard.ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));

        // Every export result is written as a warning, one entry per object; when there are no
        // results, nothing is written.
        foreach (ExportObjectPropertiesResult result in publishContext.PropertiesExportResults)
        {
            publishContext.Output.ToOutput(
                new ExportObjectPropertiesOutputPayload(result),
                OutputLevel.Warning);
        }
    }
}
