/*
 * Internal contract that runs a given collection of AutoTestItem tests and returns
 * AutoTestRunner.TestResults. The reportProgress callback takes int values and cancellationPending
 * returns a bool; both default to null, so callers may omit them.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Settings;

namespace Prisarix.Controls.UI.AutoTest
{
    internal interface IAutoTestRunnerInternal
    {
        AutoTestRunner.TestResults RunTests(
            ICollection<AutoTestItem> tests,
            Action<int> reportProgress = null,
            Func<bool> cancellationPending = null
            );

        IReadOnlyList<ISettingsControl> Settings { get; }
    }
}
