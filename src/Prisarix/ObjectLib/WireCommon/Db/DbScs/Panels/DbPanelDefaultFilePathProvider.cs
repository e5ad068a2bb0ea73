/*
 * Works out the default folder Report/DistrShellSchema under the user data path once, at
 * construction, and returns that same absolute path on every GetDirectory call.
 */
using Prisarix.Kit;

using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    [Utils.Component]
    public sealed class DbPanelDefaultFilePathProvider : IDbPanelDefaultFilePathProvider
    {
        private readonly string _defaultDirectory;

        public DbPanelDefaultFilePathProvider(IApplicationUserDataPath globVarsService)
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService, "globVarsService");
            string defaultDirectory = OS.PathCombiner.Combine(globVarsService.UserDataPath, "Report", "DistrShellSchema");
            // GetFullPath resolves a relative user data path against the current directory and
            // normalises separators and dot segments.
            defaultDirectory = System.IO.Path.GetFullPath(defaultDirectory);

            _defaultDirectory = defaultDirectory;
        }

        public string GetDirectory()
        {
            return _defaultDirectory;
        }
    }
}
