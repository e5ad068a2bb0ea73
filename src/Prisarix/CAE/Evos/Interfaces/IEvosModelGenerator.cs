/*
 * Tries to generate the model as a CAD task, with a silent mode.
 */
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Evos.Models;

namespace Prisarix.CAE.Evos.Interfaces;

internal interface IEvosModelGenerator
{
    bool SilentMode { get; set; }
    CadTask<EvosGenerateModelResult> TryGenerate();
}
