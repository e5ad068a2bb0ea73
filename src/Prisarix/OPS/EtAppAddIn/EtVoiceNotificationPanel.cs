/*
 * Lists the voice notification records of the assigned net in a tab, taken from the injected
 * IOpsNotificationRecordService. Every AcadNet assignment through IEtTab reloads the grid and
 * updates IsVisible. Plan display and selection paths are not supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Prisarix.Et;
using Prisarix.Acad;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Prisarix.OPS.Localization;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.EtAppAddIn
{
    public sealed class EtVoiceNotificationPanel : UserControl, IEtTab
    {
        private readonly IOpsNotificationRecordService _recordService;
        private IAcadNet _net;

        public bool IsVisible { get; set; } = true;

        public EtVoiceNotificationPanel(IOpsNotificationRecordService recordService)
        {
            // A null service throws before the controls are built, since every non-null net is
            // loaded through it.
            Guard.ThrowIf.Argument.IsNull(recordService, nameof(recordService));

            _recordService = recordService;

            InitializeComponent();

            // These settings come after InitializeComponent because the hosted grid does not exist
            // before it.
            _dataGridObjects.SelectionMode = System.Windows.Controls.DataGridSelectionUnit.Cell;
            _dataGridObjects.AllowUserToAddRows = false;
            _dataGridObjects.ShowPopupMenu = false;
        }     

        private void SetData()
        {
            // Uses the voice records of the same service that serves sound notifications. A null
            // net gives an empty list without calling the service.
            var records = _net == null
                ? new List<OpsVoiceNotificationRecord>()
                : _recordService.GetVoiceRecords(_net);

            _dataGridObjects.SetData(typeof(OpsVoiceNotificationRecord), records);

            // IsVisible follows the current net: off when it has no records, on when it has some.
            IsVisible = records.Count != 0;
        }

        string IEtTab.Text => OpsCoreLocalizationDictionary.VoiceNotificationTab.GetLocalizedString();

        #region интерфейс IEtTab

        UserControl IEtTab.Control => this;

        IAcadNet IEtTab.AcadNet
        {
            get => _net;
            set
            {
                // Each assignment, including null, reloads the grid at once.
                _net = value;
                SetData();
            }
        }

        /// <summary>
        /// The setter ignores the delegate, and the getter always returns null.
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
        /// An empty path is always returned, and restoring one has no effect.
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
        /// The grid is created here and placed in an ElementHost that fills the control.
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
            // EtVoiceNotificationPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._dataGridHost);
            this.Name = "EtVoiceNotificationPanel";
            this.Size = new Size(939, 531);
            this.ResumeLayout(false);
        }
    }
}
