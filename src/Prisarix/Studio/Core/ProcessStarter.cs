/*
 * Starts an external process from a command string or a ProcessStartInfo and reports success as a
 * boolean. A Win32Exception from Process.Start yields false, and it is logged only when the
 * current OS is Unix. Any other exception type propagates to the caller.
 */
using System.ComponentModel;
using System.Diagnostics;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Extensions;

namespace Prisarix.Studio.Core
{
    [Component]
    public sealed class ProcessStarter : IProcessStarter
    {
        public bool Run(string info)
        {
            try
            {
                Process.Start(info);
            }
            catch (Win32Exception exc)
            {
                if (Prisarix.OS.CurrentOS == OsType.Unix)
                {
                    exc.Log();
                }
                return false;
            }
            return true;
        }

        public bool Run(ProcessStartInfo startInfo)
        {
            try
            {
                Process.Start(startInfo);
            }
            catch (Win32Exception exc)
            {
                if (Prisarix.OS.CurrentOS == OsType.Unix)
                {
                    exc.Log();
                }
                return false;
            }
            return true;
        }
    }
}
