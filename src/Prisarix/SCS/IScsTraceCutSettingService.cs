using Prisarix.Acad;
using Prisarix.Settings;

namespace Prisarix.SCS
{
    /// <summary>
    /// Defines the <see cref="IScsTraceCutSettingService" />
    /// </summary>
    public interface IScsTraceCutSettingService : ISettingsAddIn
    {
        /// <summary>
        /// This is get-only. Callers read the current cut options from settings and cannot replace
        /// them through this service.
        /// </summary>
        ScsTraceCutOptions TraceCutOptions
        {
            get;
        }
    }
}
