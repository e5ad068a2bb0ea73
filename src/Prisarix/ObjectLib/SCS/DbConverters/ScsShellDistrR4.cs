using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.DbConverters
{
    /// <summary>
    /// The distribution shell as drawings of release 4 store it, for the converters that read
    /// those drawings.
    /// </summary>
    internal static class ScsShellDistrR4
    {
        /// <summary>
        /// Class id of the bank that holds the shells (ScsShellDistr); the commutation panels of
        /// release 4 sit in these shells.
        /// </summary>
        public const int ShellDistrR4ClassId = (int)ScsDevices.Shell;
    }
}
