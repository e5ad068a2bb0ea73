/*
 * User control that shows a project settings object in its property grid. SetProjectInfo replaces
 * the displayed object.
 */
using System.Windows.Forms;

namespace Prisarix.Piping.Common.Forms.Gui
{
    public partial class TbProjectSettingsControl : UserControl
    {
        public TbProjectSettingsControl()
        {
            InitializeComponent();
        }

        public void SetProjectInfo(object info)
        {
            _propertyGridControl.SelectObject(info);
        }
    }
}
