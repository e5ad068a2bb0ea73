/*
 * Sends a non-null exception to ExceptionLogger, and a null argument makes the guard throw
 * instead.
 */
using System;
using Prisarix.Studio.Utils;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions
{
    [Component]
    public sealed class PlanFailureReport : IPlanFailureReport
    {
        public void Report(Exception exception)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
            ExceptionLogger.Log(exception);
        }
    }
}
