/*
 * User control that shows a list of enum settings records in a property grid by wrapping them in
 * an EnumSettingItemObject.
 */
namespace Prisarix.CAE.SettingsAddIns.EnumSettings
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Prisarix.Reflection;
    using Prisarix.Settings;
    using Prisarix.Studio.Forms;

    public partial class EnumSettingsControl : UserControl
    {
        #region  Constructors - Public

        public EnumSettingsControl()
        {
            InitializeComponent();

            // Overrides the designer's ShowToolStrip = true after InitializeComponent, so the grid
            // shows no tool strip.
            _propertyGridControl.ShowToolStrip = false;
        }

        #endregion

        #region  Methods - Public

        public void SetData<T>(
            List<EnumSettingsRecord<T>> setting)
        {
            var enumObject = new EnumSettingItemObject<T>(setting);

            _propertyGridControl.SelectObject(enumObject);
        }

        #endregion

    }
}
