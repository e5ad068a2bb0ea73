using System.Collections.Generic;

namespace Prisarix.Settings
{
    /// <summary>
    /// A module that adds its own tabs to the settings dialog.
    /// </summary>
    public interface ISettingsAddIn
    {
        /// <summary> The tabs the add-in shows; built anew each time the dialog opens. </summary>
        List<ISettingsControl> SettingsTabs { get; }
    }
}
