using System.Windows.Forms;

namespace Prisarix.Settings
{
    /// <summary>
    /// One page of the settings form: its caption, the category path it is grouped under
    /// (categories separated by '\'), the page control, and the call made when the form closes.
    /// </summary>
    public interface ISettingsControl
    {
        string Text { get; }

        /// <summary>
        /// Empty for a page at the top level of the tree.
        /// </summary>
        string Category { get; }

        UserControl Control { get; }

        /// <summary>
        /// Called for every page after the settings form has closed, before the settings are saved.
        /// </summary>
        void OnCloseSettingsWindow();
    }
}
