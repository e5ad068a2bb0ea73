/*
 * Shows the sound report records of the assigned net as a table in a tab. Assigning AcadNet
 * through IEtTab reloads the table at once, so the grid matches the last net set. The tab has no
 * plan display and no selection path to save or restore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using Prisarix.Et;
using Prisarix.Acad;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Prisarix.CAE.Localization;
using Prisarix.OPS.SoundService;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.EtAppAddIn
{

    public sealed class EtSoundCalculationPanel : UserControl, IEtTab
    {
        private IAcadNet _net;

        public bool IsVisible { get; set; } = true;

        public EtSoundCalculationPanel()
        {
            InitializeComponent();

            // The grid selects single cells, shows no blank row for adding records and has no
            // popup menu.
            _dataGridObjects.SelectionMode= System.Windows.Controls.DataGridSelectionUnit.Cell;
            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.ShowPopupMenu = false;
        }

        private void SetData()
        {
            // A null net gives an empty table without calling the report service. Otherwise the
            // records are sorted with OpsSoundAlarmRoomRecordOrderComparer before they are shown.
            var records = _net == null
                ? new List<Reports.OpsSoundAlarmRoomRecord>()
                : OpsSoundReportService.GetRecords(_net).OrderBy(record => record, new OpsSoundAlarmRoomRecordOrderComparer()).ToList();

            _dataGridObjects.SetData(typeof(Reports.OpsSoundAlarmRoomRecord), records);

            // IsVisible follows the current net: off when it has no records, on when it has some.
            IsVisible = records.Count != 0;

        }

        string IEtTab.Text => CaeProjectLocalizationDictionary.ОтчётОзвучивания.GetLocalizedString();

        #region интерфейс IEtTab

        UserControl IEtTab.Control => this;

        IAcadNet IEtTab.AcadNet
        {
            get => _net;
            set
            {
                _net = value;
                SetData();
            }
        }

        /// <summary>
        /// Plan display is not supported: the setter discards the delegate and the getter always
        /// returns null.
        /// </summary>
        ShowObjectsOnPlanDelegate IEtTab.ShowObjectsOnPlan
        {
            get => null;
            set { }
        }

        public event EventHandler Close;

        public void OnTabClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Always returns an empty path, and SetSelectedItemByGlobalIds ignores whatever path it is
        /// given.
        /// </summary>
        GlobalId[] IEtTab.GetSelectedPath()
        {
            return new GlobalId[0];
        }

        void IEtTab.SetSelectedItemByGlobalIds(GlobalId[] path)
        {
        }
        #endregion

        private IContainer components;
        private ElementHost _dataGridHost;
        private Prisarix.Studio.WPF.DataGridObjects.DataGridObjects _dataGridObjects;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The WPF grid is created here and hosted in an ElementHost that fills the control, so the
        /// constructor can configure it only after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this._dataGridHost = new ElementHost();
            this.SuspendLayout();
            this._dataGridObjects = new Prisarix.Studio.WPF.DataGridObjects.DataGridObjects();
            // 
            // _dataGridHost
            // 
            this._dataGridHost.Dock = DockStyle.Fill;
            this._dataGridHost.Location = new Point(0, 0);
            this._dataGridHost.Name = "_dataGridHost";
            this._dataGridHost.Size = new Size(939, 531);
            this._dataGridHost.TabIndex = 0;
            this._dataGridHost.Text = "elementHost1";
            this._dataGridHost.Child = this._dataGridObjects;
            // 
            // EtSoundCalculationPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._dataGridHost);
            this.Name = "EtSoundCalculationPanel";
            this.Size = new Size(939, 531);
            this.ResumeLayout(false);
        }
    }
}
