using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// PM-based lighting calculation with progress dialog
/// </summary>
[Component]
internal sealed class LpmProgressCalculation : ILpmProgressCalculation
{
    private readonly IProgressShowerFactory _progressShowerFactory;
    private readonly ILpmComputeContextExtractor _contextExtractor;

    public LpmProgressCalculation(IProgressShowerFactory progressShowerFactory,
        ILpmComputeContextExtractor contextExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(progressShowerFactory);
        Guard.ThrowIf.Argument.IsNull(contextExtractor);

        _progressShowerFactory = progressShowerFactory;
        _contextExtractor = contextExtractor;
    }

    public void Run(IReadOnlyList<LpmInputData> zones)
    {
        Guard.ThrowIf.Argument.IsNull(zones);

        _progressShowerFactory.CreateSynchronousInstance(new ProgressBarOptions
            {
                HeaderText = WireCommonLocalizationDictionary.LightingCalculation.GetLocalizedString(),
                ProgressMaximum = Math.Max(1, TotalProgressSteps(zones))
            })
            .Start(state => Execute(zones, value => state.ProgressValue = value));
    }

    /// <summary>
    /// Total number of progress steps: one preparation step per zone plus one step per lighting.
    /// </summary>
    private static int TotalProgressSteps(IReadOnlyList<LpmInputData> zones)
    {
        // For example, 2 zones with 5 and 3 lightings give 2 + 8 = 10 steps.
        return zones.Count + TotalLightings(zones);
    }

    private static int TotalLightings(IReadOnlyList<LpmInputData> zones)
    {
        var result = 0;
        for (var index = 0; index < zones.Count; index++) result += zones[index].AllLightings.Count;
        return result;
    }

    private void Execute(IReadOnlyList<LpmInputData> zones, Action<int> reportProgress)
    {
        var calculableZones = new List<LpmInputData>(zones.Count);
        var contexts = new List<LpmComputeContext>(zones.Count);
        var jobs = new List<LpmZoneJob>(zones.Count);

        //the preparation of flux-map — in main thread, because it requires access to the current cad-document
        var preparationStepsDone = 0;
        for (var index = 0; index < zones.Count; index++)
        {
            var zone = zones[index];
            try
            {
                // Old results are reset before extraction, so a zone that cannot be calculated
                // does not keep stale figures.
                LpmZoneResultWriter.Reset(zone);

                if (_contextExtractor.TryExtractContext(zone, out var context))
                {
                    calculableZones.Add(zone);
                    contexts.Add(context);
                }
            }
            catch (Exception exc)
            {
                // A failed preparation becomes a failed job, so the other zones are still
                // calculated and the error is thrown only at the end.
                jobs.Add(LpmZoneJob.Failed(zone.LpmArea.LpmAreaDescription, exc));
            }

            // A preparation step is counted for every zone, whether it succeeded, was skipped or
            // failed.
            reportProgress(++preparationStepsDone);
        }

        //the long computation that does not interact with the cad-document, can be executed in parallel if supported, otherwise sequentially in main thread
        var grids = new LpmZoneGrid[contexts.Count];
        // This offset places the job progress after the preparation steps. For example, with 2
        // zones, job step 3 is reported as 5.
        var preparationSteps = preparationStepsDone;
        for (var index = 0; index < contexts.Count; index++)
        {
            // A local copy is captured so each job writes into its own slot of the grids array.
            var zoneIndex = index;
            var context = contexts[index];
            jobs.Add(LpmZoneJob.ToDo(calculableZones[index].LpmArea.LpmAreaDescription,
                context.CanComputeOutsideUiThread,
                onStepDone => grids[zoneIndex] = ElPointMethodLightCalculator.Compute(context, onStepDone)));
        }

        LpmParallelRun.Execute(jobs, done => reportProgress(preparationSteps + done));

        //Writing the results back — in main thread, because it requires access to the current cad-document
        for (var index = 0; index < grids.Length; index++)
        {
            // A null slot means the job failed or did not run, so nothing is written for that
            // zone.
            if (grids[index] != null)
                LpmZoneResultWriter.Write(calculableZones[index], grids[index]!);
        }

        // The bar is forced to full, because skipped or failed zones leave some of their lighting
        // steps uncounted.
        reportProgress(TotalProgressSteps(zones));

        // Errors are thrown only after all successful grids have been written back.
        LpmParallelRun.RethrowErrors(jobs);
    }
}
