/*
 * A settings page with display Text, a Category and its WPF UserControl; ApplySettings applies the
 * page's settings.
 */
using System.Windows.Controls;

namespace Prisarix.Studio.Settings
{
    public interface ISettingsControl
    {
        string Text { get; }
        string Category { get; }
        UserControl Control { get; }

        void ApplySettings();
    }
}
