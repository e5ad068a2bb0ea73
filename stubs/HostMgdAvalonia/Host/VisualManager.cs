// Stands in for the CAD host's theme API (HostMgd.Native.VisualManager): only the members the chat palette calls.
// The stand-in's theme is light unless HOSTMGD_THEME is "dark" when the class is first touched.
using System;

namespace HostMgd.Native
{
    /// <summary>The look of the host's windows.</summary>
    public static class VisualManager
    {
        private static bool _isThemeDark =
            string.Equals(Environment.GetEnvironmentVariable("HOSTMGD_THEME"), "dark", StringComparison.OrdinalIgnoreCase);

        /// <summary>Raised after the host has switched between its light and dark theme.</summary>
        public static event Action ThemeChangedEvent;

        /// <summary>Gets or sets whether the host shows its dark theme; setting another value raises <see cref="ThemeChangedEvent"/>.</summary>
        public static bool isThemeDark
        {
            get => _isThemeDark;
            set
            {
                if (_isThemeDark == value)
                    return;

                _isThemeDark = value;
                ThemeChangedEvent?.Invoke();
            }
        }
    }
}
