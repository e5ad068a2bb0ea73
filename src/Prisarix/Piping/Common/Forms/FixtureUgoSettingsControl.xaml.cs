/*
 * Shows a list of fixture UGO settings in a grid, with one view model per setting. Mouse-wheel
 * scrolling passes from the grid to its parent, except while a combo box drop-down is open.
 * SetData fills the grid, and the two drop-down handlers toggle the flag that the wheel handler
 * reads.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Prisarix.Piping.Common.Module;
using Prisarix.Acad;
using Prisarix.Utils;
using System.Windows.Input;

namespace Prisarix.Piping.Common.Forms
{
    /// <summary>
    /// Логика взаимодействия для FixtureUgoSettingsControl.xaml
    /// </summary>
    public partial class FixtureUgoSettingsControl
    {
        private DataGrid ItemsControlInner
        {
            get { return _itemsControl ?? throw new System.NullReferenceException(); }
        }
        private bool _handleMouseWheelByParent = true;

        public FixtureUgoSettingsControl()
        {
            InitializeComponent();

            // The final true makes the handler run even after the grid has marked the wheel event
            // handled, which is what lets it clear Handled.
            ItemsControlInner.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(MouseWheelEventHandled), true);
        }

        public void SetData(List<FixtureUgoSetting> settings)
        {
            // Replaces the previous rows rather than appending to them.
            ItemsControlInner.Items.Clear();

            foreach (var s in settings)
            {
                var vm = new FixtureUgoSettingViewModel(CwPlatform.ResolveNotNull<IUgoBaseComponent>(), CwPlatform.ResolveNotNull<IUgoTypes>(), s);
                ItemsControlInner.Items.Add(vm);
            }
        }

        private void MouseWheelEventHandled(object sender, MouseWheelEventArgs e)
        {
            if (_handleMouseWheelByParent && e != null)
            {
                // With Handled cleared, handlers on ancestor elements also see the wheel event, so
                // an enclosing scroll area can scroll.
                e.Handled = false;
            }
        }

        private void ComboBox_OnDropDownOpened(object sender, System.EventArgs e)
        {
            _handleMouseWheelByParent = false;
        }

        private void ComboBox_OnDropDownClosed(object sender, System.EventArgs e)
        {
            _handleMouseWheelByParent = true;
        }
    }
}
