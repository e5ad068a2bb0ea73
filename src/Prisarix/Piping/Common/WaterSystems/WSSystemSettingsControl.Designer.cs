using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Properties;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.WaterSystems
{
	public sealed partial class WsSystemSettingsControl : UserControl
	{
		private SplitContainer splitContainer1;
		private IContainer components;
		private TreeControl _treeControl;
		private ToolStrip _toolStrip;
		private ToolStripButton _add;
		private ToolStripButton _remove;
        private ToolStripButton _upButton;
        private ToolStripButton _downButton;
		private PropertyGridControl _propertyGridControl;
		private ItemComposite _root;
		private IWaterSystemBaseService _systemSettingsService;

		public WsSystemSettingsControl(bool readonlySystems)
		{
			InitializeComponent();

            _add.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _add.Image = Resources.Add;
            _add.Click += _add_Click;
            _remove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _remove.Image = Resources.erase;
            _remove.Click += remove_Click;
            if (readonlySystems)
            {
                _add.Visible = false;
                _remove.Visible = false;
            }
            _upButton.Click += (sender, args) =>
            {
                _treeControl.MoveUpSelectedItem();
                RememberOrder();
            };
            _downButton.Click += (sender, args) =>
            {
                _treeControl.MoveDownSelectedItem();
                RememberOrder();
            };
        }

		public void SetManager(IWaterSystemBaseService systemSettingsService)
		{
			_systemSettingsService = systemSettingsService;
            _add.Text = _systemSettingsService.AddText;
            _remove.Text = _systemSettingsService.RemoveText;
			CreateTree();
		}

        private void CreateTree()
		{
			_treeControl.ClearTree();
			_root = new ItemCompositeSingleImage(Images.SystemRoot) {Text = _systemSettingsService.TitleText};
			_treeControl.AddRoot(_root);
			foreach (var settings in _systemSettingsService.AllSettings.OrderBy(s=>s.Order))
				_root.Children.Add(new TreeWrapper(settings));
            _treeControl.ExpandAll();
		}

        private void RememberOrder()
        {
            var items = _root.Children.OfType<TreeWrapper>().ToList();
            for (var i = 0; i < items.Count; i++)
            {
                items[i].RealObj.Order = i + 1;
            }
        }
        private void _add_Click(object sender, System.EventArgs e)
		{
			_root.Children.Add(new TreeWrapper(_systemSettingsService.CreateItem()));
		}

		private void remove_Click(object sender, System.EventArgs e)
		{
			var wrapper = _treeControl.SelectedItem as TreeWrapper;
			if (wrapper == null)
				return;

			if (CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(
				_systemSettingsService.ConfirmText, wrapper.RealObj.Name),
				LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary.Подтверждение),
				MessageBoxButton.YesNo, MessageBoxImage.Question) == Prisarix.Platform.PlatformIfaces.DialogResult.No)
				return;
			_root.Children.Remove(wrapper);
			_systemSettingsService.RemoveItem(wrapper.RealObj.Id);
		}

		private void _treeControl_SelectedItemChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			_remove.Enabled = false;
			var wrapper = _treeControl.SelectedItem as TreeWrapper;
			if (wrapper != null)
			{
				_propertyGridControl.SelectObject(wrapper.RealObj);
				_remove.Enabled = wrapper.RealObj.Id != CwPlatform.ResolveNotNull<IWaterSystemService>().GetDefaultSystemId();
			}
			else _propertyGridControl.SelectObject(null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WsSystemSettingsControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this._toolStrip = new ToolStrip();
            this._add = new System.Windows.Forms.ToolStripButton();
            this._remove = new System.Windows.Forms.ToolStripButton();
            this._upButton = new System.Windows.Forms.ToolStripButton();
            this._downButton = new System.Windows.Forms.ToolStripButton();
            this._propertyGridControl = new Prisarix.Studio.Forms.PropertyGridControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            this.splitContainer1.Panel1.Controls.Add(this._toolStrip);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
            this.splitContainer1.Size = new System.Drawing.Size(600, 400);
            this.splitContainer1.SplitterDistance = 199;
            this.splitContainer1.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.ExpandFilter = null;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(0, 25);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.AllowSingleSelection;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(199, 375);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Unsorted;
            this._treeControl.TabIndex = 0;
            this._treeControl.ShowUpDownToolBar = true;
            this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this._add,
                this._remove,
                this._upButton,
                this._downButton
			});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(199, 25);
            this._toolStrip.TabIndex = 1;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _add
            // 
            this._add.Name = "_add";
            this._add.Size = new System.Drawing.Size(23, 22);
            // 
            // _remove
            // 
            this._remove.Name = "_remove";
            this._remove.Size = new System.Drawing.Size(23, 22);
            // 
            // _upButton
            // 
            this._upButton.Name = "_upButton";
            this._upButton.Size = new System.Drawing.Size(23, 22);
            this._upButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._upButton.Image = CwPlatform.Resolve<IImageSourceCache>().GetImage(Images.MoveArrowUp).BitmapSourceToBitmap();
            this._upButton.Text = LocalizationManagerExtension.GetLocalizedString(Prisarix.Controls.UI.Localization.ControlsUILocalizationDictionary.ВверхStudio);
            // 
            // _downButton
            // 
            this._downButton.Name = "_downButton";
            this._downButton.Size = new System.Drawing.Size(23, 22);
            this._downButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._downButton.Image = CwPlatform.Resolve<IImageSourceCache>().GetImage(Images.MoveArrowDown).BitmapSourceToBitmap();
            this._downButton.Text = LocalizationManagerExtension.GetLocalizedString(Prisarix.Controls.UI.Localization.ControlsUILocalizationDictionary.ВнизStudio);
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGridControl.HelpVisible = true;
            this._propertyGridControl.IsReadOnly = false;
            this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = true;
            this._propertyGridControl.Size = new System.Drawing.Size(397, 400);
            this._propertyGridControl.TabIndex = 0;
            // 
            // WsSystemSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "WsSystemSettingsControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        private class TreeWrapper : ItemComposite
        {
            public TreeWrapper(IWsSystemBaseSettings set)
            {
                RealObj = set;
                set.TextChanged += SettingTextChanged;
            }

            public IWsSystemBaseSettings RealObj { get; }

            public override string Text
            {
                get { return RealObj.Name; }
            }

            public override IEnumerable<System.Enum> Images
            {
                get { return new List<System.Enum> { RealObj.Image }; }
            }

            private void SettingTextChanged(object sender, EventArgs e)
            {
                OnTextChanged();
                OnImagesChanged();
            }
        }
    }
}
