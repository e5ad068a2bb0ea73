using System;
using Prisarix.Studio.Settings;

namespace Prisarix.Settings
{
    /// <summary>
    /// The application settings: the layer and colour tables and the settings dialog whose tabs
    /// come from the registered add-ins.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary> Layers of the system objects, by device name. </summary>
        ILayerSettings LayerSettings { get; }

        /// <summary> The colour table of the settings. </summary>
        ColorSettings ColorSettings { get; }

        /// <summary> The folder of the user's local settings. </summary>
        string LocalUserSettings { get; }

        /// <summary> The colour set for <paramref name="color"/>; <see cref="CwColor.None"/> when none is set. </summary>
        CwColor GetColor(ColorTypes color);

        /// <summary> Adds an add-in whose tabs the settings dialog shows after those added before it. </summary>
        void AddSettingsAddIn(ISettingsAddIn addin);

        /// <summary> Shows the settings dialog. </summary>
        void ShowSettings();

        /// <summary> Shows the settings dialog with the tab of the control type <paramref name="type"/> selected. </summary>
        void ShowSettings(Type type);
    }
}
