using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Prisarix.Settings
{
    /// <summary>
    /// A Windows Forms page over a WPF control: the WPF control fills it, hosted in an element host, so
    /// the settings form shows a WPF page like any other.
    /// </summary>
    public sealed class WpfToWindowsFormsControl : UserControl
    {
        public WpfToWindowsFormsControl(System.Windows.Controls.UserControl control)
        {
            Guard.ThrowIf.Argument.IsNull(control, nameof(control));

            WpfControl = control;
            var host = new ElementHost
            {
                Dock = DockStyle.Fill,
                Child = control
            };
            Controls.Add(host);
        }

        /// <summary>
        /// The WPF control shown.
        /// </summary>
        public System.Windows.Controls.UserControl WpfControl { get; }
    }
}
