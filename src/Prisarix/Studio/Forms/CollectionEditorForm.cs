/*
 * Runs a dialog that edits a list of items: assigning Items fills the list control, picking an
 * entry shows it in the property grid, and ListEditor calls CreateItem to make new entries.
 * Reading Items copies the list control's current contents back into the same list instance the
 * caller assigned. The _listControl and _propertyGrid fields are null until InitializeComponent
 * runs, so the constructor calls it before any other setup.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Properties;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Shows the list on the left and the selected item's properties on the right. New items come
    /// from ItemCreator.
    /// </summary>
    public sealed class CollectionEditorForm : Form
    {
        #region [.private fields.]

        /// <summary>
        /// Caller's list, kept so the Items getter can refill that same instance.
        /// </summary>
        private IList? _items;
        private readonly ListEditor? _userEditor;
        private System.ComponentModel.IContainer? components;
        private Buttons? _buttons;
        private SplitContainer? _splitContainer;
        private PropertyGridControl? _propertyGrid;
        private ListControl? _listControl;

        #endregion

        #region [.ctor().]

        public CollectionEditorForm()
        {
            // Must run before the ListControl property is used, because that property throws while
            // _listControl is null.
            InitializeComponent();

            _userEditor = new ListEditor(ListControl);
            _userEditor.Initialize(false);
            // New entries come from CreateItem, so a null creator or a banned duplicate yields
            // null instead of an item.
            _userEditor.Creator.Add(CreateItem);

            ListControl.ListView.View = View.Details;
            // Each selection change pushes the selected item into the property grid, which
            // SelectedObject later reads back.
            ListControl.SelectedItemChanged += _listControl_SelectedItemChanged;
            FormClosing += CollectionEditorForm_FormClosing;

            var listView = new ListView(ListControl);
            Icon = PlatformResources.AppIcon;
            listView.Initialize();
        }

        #endregion

        #region [.private properties.]

        private ListControl ListControl
        {
            get
            {
                // Throws instead of returning null, so every caller of ListControl can rely on a
                // non-null control.
                Guard.ThrowIf.Variable.IsNull(_listControl, nameof(_listControl));
                return _listControl;
            }
        }

        #endregion

        #region [.public properties.]

        public void BanCollectionChange()
        {
            _userEditor!.BanCollectionChange();
        }

        private void CollectionEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close path sets OK, whichever button or window action closed the form.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Passes straight through to the ListEditor and holds no state of its own.
        /// </summary>
        public ItemCopier ItemCopier
        {
            get => _userEditor!.Copier;
            set => _userEditor!.Copier = value;
        }

        public ItemCreator? ItemCreator { get; set; }

        /// <summary>
        /// Returns null when no creator is set. It also returns null when duplicates are banned and
        /// an equal object is already in Items, using IList.Contains equality.
        /// </summary>
        private IItem? CreateItem()
        {
            if (ItemCreator == null)
                return null;

            var item = ItemCreator();
            // CanAddObjectTwice defaults to false, so duplicates are refused unless the caller
            // enables them.
            if (!CanAddObjectTwice && item != null)
            {// если запрещено добавлять один и тот же объект несколько раз - добавляем только если не находим среди существующих объектов добавляемый объект
                object? obj = item;
                // Reading Items here rewrites the caller's list from the list control, so the
                // duplicate check sees entries added earlier in the session.
                if (obj != null && Items.Contains(obj))
                    return null;
            }

            return item;
        }

        /// <summary>
        /// Items must be set before it is read. The getter clears and refills the same list
        /// instance given to the setter, taken from the list control's current contents.
        /// </summary>
        public IList Items
        {
            get
            {
                _items!.Clear();
                // Each entry is cast to IItem, so a non-IItem entry throws InvalidCastException.
                foreach (IItem item in _listControl!.Items)
                {
                    _items.Add(item);
                }

                return _items;
            }
            set
            {
                _items = value;
                FillTree();
            }
        }

        private void FillTree()
        {
            // Each fill starts from a fresh list, and null entries are skipped.
            ListControl.Items = new ItemList<IItem>();

            // Any non-null entry that is not an IItem throws InvalidCastException at the cast.
            foreach (var item in _items!)
            {
                if (item != null)
                    _listControl!.Items.Add((IItem)item);
            }
        }

        public bool CanAddObjectTwice { get; set; }

        private void _listControl_SelectedItemChanged(object? sender, EventArgs e)
        {
            // Passes null to the grid when nothing is selected, if the list control reports null.
            _propertyGrid!.SelectObject(_listControl!.SelectedItem);
        }

        /// <summary>
        /// Returns whatever the grid currently shows, which is the last item selected in the list.
        /// </summary>
        public object? SelectedObject => _propertyGrid!.SelectedObject;

        private void _listControl_ListView_SizeChanged(object sender, EventArgs e)
        {
            // The single column tracks the list width minus 5 pixels. For example, 311 wide gives
            // 306.
            ListControl.ListView.Columns[0].Width = _listControl!.ListView.Size.Width - 5;
        }
        #endregion

        #region [.windows form designer.]

        /// <summary>
        /// Disposes only the components container here; the child controls are handled by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list panel starts 311 wide and the grid 399 wide, making 714. The 522-pixel split
        /// container plus the 30-pixel button bar give the 552 client height. The buttons are added
        /// last, so WinForms docks them first along the bottom and the filling split container
        /// takes the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._listControl = new ListControl();
            this._propertyGrid = new PropertyGridControl();
            this._buttons = new Buttons();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            //
            // _splitContainer.Panel1
            //
            this._splitContainer.Panel1.Controls.Add(this._listControl);
            //
            // _splitContainer.Panel2
            //
            this._splitContainer.Panel2.Controls.Add(this._propertyGrid);
            this._splitContainer.Size = new System.Drawing.Size(714, 522);
            this._splitContainer.SplitterDistance = 311;
            this._splitContainer.TabIndex = 3;
            //
            // _listControl
            //
            this._listControl.Dock = DockStyle.Fill;
            this._listControl.Filter = null;
            //
            // _listControl.ListView
            //
            this._listControl.ListView.Dock = DockStyle.Fill;
            this._listControl.ListView.HeaderStyle = ColumnHeaderStyle.None;
            this._listControl.ListView.HideSelection = false;
            this._listControl.ListView.Location = new System.Drawing.Point(0, 0);
            this._listControl.ListView.MultiSelect = false;
            this._listControl.ListView.Name = "_listView";
            this._listControl.ListView.ShowGroups = false;
            this._listControl.ListView.ShowItemToolTips = true;
            this._listControl.ListView.Size = new System.Drawing.Size(311, 522);
            this._listControl.ListView.TabIndex = 1;
            this._listControl.ListView.UseCompatibleStateImageBehavior = false;
            this._listControl.ListView.SizeChanged += _listControl_ListView_SizeChanged;
            //
            // _listControl
            //
            this._listControl.Location = new System.Drawing.Point(0, 0);
            this._listControl.Name = "_listControl";
            this._listControl.ShowGroups = false;
            this._listControl.ShowImages = true;
            this._listControl.Size = new System.Drawing.Size(311, 522);
            this._listControl.Sorting = SortOrder.None;
            this._listControl.TabIndex = 0;
            //
            // _propertyGrid
            //
            this._propertyGrid.Dock = DockStyle.Fill;
            this._propertyGrid.Location = new System.Drawing.Point(0, 0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.SelectedObject = null;
            this._propertyGrid.SelectedObjects = new object[] { };
            this._propertyGrid.ShowToolStrip = true;
            this._propertyGrid.Size = new System.Drawing.Size(399, 522);
            this._propertyGrid.TabIndex = 0;
            //
            // _buttons
            //
            this._buttons.AskSaveOnFormClose = false;
            this._buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            this._buttons.Dock = DockStyle.Bottom;
            this._buttons.Location = new System.Drawing.Point(0, 522);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new System.Drawing.Size(714, 30);
            this._buttons.TabIndex = 0;
            //
            // CollectionEditorForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(714, 552);
            this.Controls.Add(this._splitContainer);
            this.Controls.Add(this._buttons);
            this.Name = "CollectionEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.РедакторКоллекции);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
