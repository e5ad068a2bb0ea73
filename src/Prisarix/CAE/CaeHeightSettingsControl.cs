using Microsoft.Extensions.Logging;
using Prisarix.Platform.Localization;
using System.Windows.Forms;
using Prisarix.CAE.Localization;

namespace Prisarix.CAE
{
    /// <summary>
    /// Контрол настройки высот по умолчанию
    /// </summary>
    public sealed partial class CaeHeightSettingsControl : UserControl
    {
        public CaeHeightSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Забиндить к DataGridObjects
        /// </summary>
        /// <param name="manager">Экземпляр ICaeHeightManager</param>
        public void SetManager(ICaeHeightManager manager)
        {
            // Binds the grid to the manager's record list, so edits in the grid change the records
            // that Save writes.
            _dataGridObjecs.SetData(typeof(CaeDefHeightRecord), manager.Records);           
        }
    }
}
