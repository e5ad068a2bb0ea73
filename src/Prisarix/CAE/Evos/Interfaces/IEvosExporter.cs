/*
 * Exports the model to a file or over HTTP as CAD tasks, with a silent mode and the generation
 * result.
 */
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Evos.Models;

namespace Prisarix.CAE.Evos.Interfaces;

public interface IEvosExporter
{
    bool SilentMode { get; set; }
    CadTask ExportToFile();
    CadTask ExportToHttp();

    EvosGenerateModelResult EvosGenerateModelResult { get; }
}
