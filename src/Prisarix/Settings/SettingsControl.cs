/*
 * Describes one page of the settings window: a localized title, a category path and the WinForms
 * control that shows the page. SettingsForm splits the category on backslashes into nested
 * folders. A page can ask its window to close by raising CloseSettingsWindow.
 */
using System;
using System.Windows.Forms;
using Prisarix.Platform.Localization;

namespace Prisarix.Settings
{
    public class SettingsControl : ISettingsControl
    {
        public string Text { get; }
        public string Category { get; set; }
        public UserControl Control { get; }

        public event EventHandler CloseSettingsWindow;
        public void OnCloseSettingsWindow()
        {
            CloseSettingsWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Text may be any object and is localized once, here. The two-argument overload passes an
        /// empty category, which places the page at the tree root.
        /// </summary>
        public SettingsControl(object text, string category, UserControl control)
        {
            Text = LocalizationManager.Localize(text);
            Control = control;
            Category = category;
        }

        /// <summary>
        /// A WPF control is wrapped so that Control is always a WinForms UserControl.
        /// </summary>
        public SettingsControl(object text, string category, System.Windows.Controls.UserControl control)
            : this(text, category, new WpfToWindowsFormsControl(control))
        {
        }

        public SettingsControl(string text, UserControl control)
            : this(text, string.Empty, control)
        {
        }
    }
}
