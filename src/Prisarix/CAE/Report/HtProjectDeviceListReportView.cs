/*
 * A Windows Forms view that shows the devices of an HtProjectDeviceListReport in a hosted
 * HtDeviceNodeListControl. Create links the two in both directions. Report changes reload the
 * list, and edits made in the list notify the report. The report handler is kept in a field so the
 * view can unhook it on disposal. InitializeComponent runs in the constructor, so ListControl
 * exists before Create is called.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE.Report
{
    using System.Windows.Forms.Integration;
    using Prisarix.Heating.Nets.GUI;
    using Prisarix.Heating.Reports;
    using Prisarix.Studio.Attributes;

    [ToolboxItem(false)]
    [View(Name = "Список приборов отопления проекта")]
    public sealed class HtProjectDeviceListReportView : UserControl, IView
    {
        /// <summary>
        /// Holds the same delegate that was subscribed, so that the -= calls remove exactly that
        /// subscription.
        /// </summary>
        private EventHandler _reportChanged;
        private HtProjectDeviceListReport _reportDocument;
        private IContainer components;
        private ElementHost _elementHost1;
        public HtProjectDeviceListReportView()
        {

            InitializeComponent();
            Disposed += ReportView_Dispose;

        }

        #region IView Members

        public Control Control => this;

        public bool IsOpen
        {
            get => false;
            set { }
        }

        /// <summary>
        /// Static, so one value is shared by every instance of this view.
        /// </summary>
        public static DataGridDocumentControl.ColumnSizeTypeEnum SizeType
        {
            get;
            set;
        } = DataGridDocumentControl.ColumnSizeTypeEnum.SizeToAllCellsExceptHeader;


        /// <summary>
        /// document.Object must be an HtProjectDeviceListReport. Otherwise the as-cast yields null
        /// and the subscription on the next lines throws. A null Devices list leaves the list
        /// control empty.
        /// </summary>
        public void Create(IDocument document)
        {
            Document = document;
            _reportDocument = document.Object as HtProjectDeviceListReport;
            _reportChanged = Report_Changed;

            _reportDocument.Changed += _reportChanged;
            ListControl.PropertyValueChanged += Data_Changed;

            if (_reportDocument.Devices is not null)
            {
                ListControl.SelectObject(new List<object>(_reportDocument.Devices));
            }
        }

        /// <summary>
        /// The report handler is detached while OnChange runs. This stops Report_Changed from
        /// reloading the list in the middle of an edit that came from that list. It is then
        /// attached again.
        /// </summary>
        private void Data_Changed(object? sender, EventArgs eventArgs)
        {
            _reportDocument.Changed -= _reportChanged;
            _reportDocument.OnChange();
            _reportDocument.Changed += _reportChanged;
        }

        /// <summary>
        /// Passes a new copy of Devices, so the control never holds the report's own collection.
        /// </summary>
        private void Report_Changed(object? sender, EventArgs e)
        {
            if (_reportDocument.Devices is not null)
            {
                ListControl.SelectObject(new List<object>(_reportDocument.Devices));
            }
        }

        public IDocument Document { get; private set; }

        public void OnActivate()
        {
        }

        #endregion
        /// <summary>
        /// Runs on the Disposed event and unsubscribes from the report, so a later report change
        /// does not call into a disposed view.
        /// </summary>
        private void ReportView_Dispose(object? sender, EventArgs args)
        {
            _reportDocument.Changed -= _reportChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ElementHost fills the whole control and hosts ListControl, which is created here.
        /// </summary>
        private void InitializeComponent()
        {
            _elementHost1 = new ElementHost();
            ListControl = new HtDeviceNodeListControl();
            SuspendLayout();
            // 
            // _elementHost1
            // 
            _elementHost1.Location = new System.Drawing.Point(0, 0);
            _elementHost1.Name = "_elementHost1";
            _elementHost1.Size = new System.Drawing.Size(600, 200);
            _elementHost1.TabIndex = 1;
            _elementHost1.Text = "elementHost1";
            _elementHost1.Dock = DockStyle.Fill;
            _elementHost1.Margin = new Padding(3, 3, 3, 3);
            _elementHost1.Child = ListControl;
            // 
            // HtProjectDeviceListReportView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_elementHost1);
            Name = "HtProjectDeviceListReportView";
            Size = new System.Drawing.Size(600, 400);
            ResumeLayout(false);
        }

        /// <summary>
        /// The explicit IView.Update forwards to Control.Update, which repaints any areas already
        /// invalidated.
        /// </summary>
        void IView.Update()
        {
            Update();
        }

        public HtDeviceNodeListControl ListControl { get; set; }
    }
}
