using System;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions
{
    /// <summary>
    /// Reports a failure of deferred plan work to the user and the log, so that it does not escape
    /// into the CAD program.
    /// </summary>
    public interface IPlanFailureReport
    {
        void Report(Exception exception);
    }
}
