using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Grid computation of prepared jobs.
/// Errors are not thrown from jobs, they are collected in <see cref="LpmZoneJob.Error"/>,
/// re-thrown later via <see cref="RethrowErrors"/> on the main thread.
/// </summary>
internal static class LpmParallelRun
{
    /// <summary>
    /// Period of the progress polling while computation is running
    /// </summary>
    private const int ProgressPollIntervalMs = 100;

    /// <summary>
    /// Runs all jobs that have not completed yet. Method compute jobs outside UI-thread if it is possible,
    /// others jobs compute on UI-thread.
    /// Method blocking on invoker and reports it's progress.
    /// </summary>
    public static void Execute(IReadOnlyList<LpmZoneJob> jobs, Action<int> reportProgress)
    {
        Guard.ThrowIf.Argument.IsNull(jobs);
        Guard.ThrowIf.Argument.IsNull(reportProgress);

        var counter = new ConcurrentProgressCounter();

        var parallelJobs = new List<LpmZoneJob>(jobs.Count);
        var uiThreadJobs = new List<LpmZoneJob>();
        for (var index = 0; index < jobs.Count; index++)
        {
            var job = jobs[index];
            // Jobs that already carry an error, such as preparation failures, are never run. They
            // only surface later through RethrowErrors.
            if (job.Error != null)
                continue;

            if (job.CanRunOutsideUiThread) parallelJobs.Add(job);
            else uiThreadJobs.Add(job);
        }

        // All parallel jobs finish before the UI-thread jobs start. Both groups share one counter,
        // so the progress keeps rising across both phases.
        RunInParallel(parallelJobs, counter, reportProgress);
        RunSequentially(uiThreadJobs, counter, reportProgress);
    }

    /// <summary>
    /// If there were errors — restore them to the call stack of the current (main) thread.
    /// </summary>
    public static void RethrowErrors(IReadOnlyList<LpmZoneJob> jobs)
    {
        Guard.ThrowIf.Argument.IsNull(jobs);

        List<Exception>? errors = null;
        List<string>? failedAreaDescriptions = null;
        for (var index = 0; index < jobs.Count; index++)
        {
            var job = jobs[index];
            if (job.Error == null)
                continue;

            (errors ??= []).Add(job.Error);
            (failedAreaDescriptions ??= []).Add(job.Description);
        }

        if (errors == null)
            return;

        // A single exception lists every failed area description and carries all inner errors. The
        // two lists are filled together, so they always have the same length.
        throw new AggregateException("Не удалось рассчитать освещённость: " +
                                     string.Join(", ", failedAreaDescriptions!) + ".", errors);
    }

    private static void RunSequentially(
        IReadOnlyList<LpmZoneJob> jobs,
        ConcurrentProgressCounter counter,
        Action<int> reportProgress)
    {
        // On the UI thread the progress is pushed after each step. The parallel path only counts
        // steps and lets the waiting thread poll the counter.
        var onStepDone = new Action(() => reportProgress(counter.Increment()));
        for (var index = 0; index < jobs.Count; index++)
            jobs[index].Run(onStepDone);
    }

    private static void RunInParallel(
        IReadOnlyList<LpmZoneJob> jobs,
        ConcurrentProgressCounter counter,
        Action<int> reportProgress)
    {
        if (jobs.Count == 0)
            return;

        if (jobs.Count == 1)
        {
            // A single job gains nothing from a worker thread, so it runs inline with direct
            // progress reports.
            RunSequentially(jobs, counter, reportProgress);
            return;
        }

        var onStepDone = new Action(() => counter.Increment());
        var options = new ParallelOptions
        {
            MaxDegreeOfParallelism = GetMaxDegreeOfParallelism(jobs.Count)
        };

        WaitWithProgress(
            Task.Run(() =>
                Parallel.ForEach(Partitioner.Create(jobs, EnumerablePartitionerOptions.NoBuffering), options,
                    job => job.Run(onStepDone))),
            counter,
            reportProgress);
    }

    /// <summary>
    /// Waits for the completion of the parallel part, while polling the counter and reporting the progress.
    /// </summary>
    private static void WaitWithProgress(Task running, ConcurrentProgressCounter counter,
        Action<int> reportProgress)
    {
        try
        {
            // The calling thread blocks here but wakes every 100 ms to report the counter value.
            while (!running.Wait(ProgressPollIntervalMs))
                reportProgress(counter.Value);
        }
        catch (AggregateException ex)
        {
            var innerExceptions = ex.Flatten().InnerExceptions;
            if (innerExceptions.Count == 0)
                throw;

            // The first inner exception is rethrown with its original stack trace, and any others
            // are dropped.
            ExceptionDispatchInfo.Capture(innerExceptions[0]).Throw();
        }

        reportProgress(counter.Value); //last chance to update progress after the run is finished
    }

    private static int GetMaxDegreeOfParallelism(int jobsCount)
    {
        // One core is left free, and the job count caps the degree of parallelism. For example, 8
        // cores and 3 jobs give Clamp(7, 1, 3) = 3, and 1 core gives 1.
        return Math.Clamp(Environment.ProcessorCount - 1, 1, Math.Max(jobsCount, 1));
    }
}
