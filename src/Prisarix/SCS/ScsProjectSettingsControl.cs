/*
 * User control that shows whatever object SetProjectInfo passes in, in its property grid, under a
 * localized project-settings heading.
 */
using Prisarix.SCS.AddIn;
using System.Windows.Forms;

namespace Prisarix.SCS
{
    internal partial class ScsProjectSettingsControl : UserControl
    {
        public ScsProjectSettingsControl()
        {
            InitializeComponent();
        }

        internal void SetProjectInfo(object info)
        {
            _propertyGridControl.SelectObject(info);
        }
    }
}
