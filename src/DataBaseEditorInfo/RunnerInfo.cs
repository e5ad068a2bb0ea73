/*
 * Exposes a fixed registry subkey path through a static property so the database editor's
 * application information can locate its installation settings.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Data.DataBaseMager;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.SelfLoader;
using Prisarix.Studio.Core;
using Prisarix.ModuleBase;

namespace DataBaseEditorInfo
{
    public class RunnerInfo
    {
        /// <summary>
        /// Returns the same literal on every call and has no setter.
        /// </summary>
        public static string PsScsInstallRegPath
        {
            get
            {
                return "SOFTWARE\\Prisarix\\evviVel BIM СКС. Редактор БД\\26.1";
            }
        }

    }
}
