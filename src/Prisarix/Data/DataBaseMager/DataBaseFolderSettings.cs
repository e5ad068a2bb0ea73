/*
 * Resolves the folder that holds databases from the assigned DbFolderSettings: remote settings map
 * to a fixed subfolder of the program installation directory, otherwise the configured destination
 * is used.
 */
using static Prisarix.OS;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.DataBaseMager
{
    [Component]
    public sealed class DatabaseFolderSettings : IDatabaseFolderSettings
    {
        private readonly IDirectories _directories;
        public DatabaseFolderSettings(IDirectories directories)
        {
            this._directories = directories;
        }
        public string DbFolder
        {
            get
            {
                // Until DbFolderSettings is assigned, DbFolder yields an empty string rather than
                // null.
                if (DbFolderSettings == null)
                {
                    return string.Empty;
                }
                // Only when IsRemote equals true is the local synchronized folder returned;
                // otherwise DirDest is returned as is.
                return DbFolderSettings.IsRemote == true ? LocalFolderPath : DbFolderSettings.DirDest;
            }
        }

        public string LocalFolderPath => PathCombiner.Combine(_directories.ProgramInstallation, "SynchronizedDataBases");

        public DataBaseManager.DirDestClass DbFolderSettings { get; set; }
    }
}
