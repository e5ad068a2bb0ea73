/*
 * Process-wide idle-unload settings: the period is read when a record's timer starts, and the
 * switch on each tick.
 */
namespace Prisarix.Data
{
    public static class DataSourceUnloadSettings
    {
        #region Properties

        public static int UnloadStandByTimeInSec { get; set; } = 900;

        public static bool IsUnloadEnabled { get; set; } = true;

        #endregion Properties
    }
}
