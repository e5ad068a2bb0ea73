#region Using directives



using Prisarix.Acad;
using Prisarix.CAE.GUI.TreeAcadObject;
using Prisarix.CAE.Localization;
using Prisarix.Controls.UI;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Studio.Forms;
using static Prisarix.Studio.Report;
using Prisarix.Studio.Tree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using ContextMenuCommandCollection = Prisarix.Studio.Tree.ContextMenuCommandCollection;
using ContextMenuCommandItem = Prisarix.Studio.Tree.ContextMenuCommandItem;
using ContextMenuCommandItemType = Prisarix.Studio.Tree.ContextMenuCommandItemType;
using MenuItemClickEventArgs = Prisarix.Studio.Tree.MenuItemClickEventArgs;
using TreeControl = Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl;
using ToolStripItemDisplayStyleConverter = Prisarix.Studio.Forms.ToolStripItemDisplayStyleConverter;

#endregion

namespace Prisarix.CAE
{
	public class StructureComposeControl : UserControl
	{
		public ToolStrip Strip;

		private IContainer components;
		private SplitContainer splitContainer1;
		private System.Windows.Forms.Integration.ElementHost _elementHost;
		private GroupBox groupBox1;

		public event EventHandler SelectedItemChanged;

		public static event EventHandler<ObjectArg> AddItem;
		public static event EventHandler<ObjectArg> DeleteItem;
		public static event EventHandler UpItem;
		public static event EventHandler DownItem;
		public static event EventHandler AddUtilitySetItem;

		public StructureComposeControl()
		{
			InitializeComponent();
			Strip = new ToolStrip();
			TreeControl.ToolBar.TopToolStripPanel.Locked = true;
			TreeControl.ToolBar.TopToolStripPanel.Controls.Add(Strip);
			InitToolbar();
			PropertyPageControl.PropertyValueChanged += PropertyValueChanged;
			TreeControl.ShowItemImage = true;
			TreeControl.Sorting = Studio.WPF.TreeControl.SortOrder.Ascending;
			TreeControl.ItemSorter = new StructureSorter();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			PropertyPageControl.ParentForm = ParentForm;
		}

		private void InitToolbar()
		{
			AddButton = new ToolStripButton();
			CreateButton.Add(AddButton);
			AddButton.Click += AddButtonClick;
			AddButton.Enabled = false;
			AddButton.AccessibleName = "_addButton";

			EraseButton = new ToolStripButton();
			CreateButton.Erase(EraseButton);
			EraseButton.Click += EraseButtonClick;
			EraseButton.Enabled = false;
			EraseButton.AccessibleName = "_eraseButton";

			UpButton = new ToolStripButton();
			CreateButton.Up(UpButton);
			UpButton.Click += UpButtonClick;
			UpButton.Enabled = false;
			UpButton.AccessibleName = "_upButton";

			DownButton = new ToolStripButton();
			CreateButton.Down(DownButton);
			DownButton.Click += DownButtonClick;
			DownButton.Enabled = false;
			DownButton.AccessibleName = "_downButton";

			var utilitySetButton = new ToolStripButton();
			utilitySetButton.Text = CaeProjectLocalizationDictionary.ДобавитьИндивидуальнуюКомплектацию
				.GetLocalizedString();
			utilitySetButton.Image = Prisarix.Studio.ImageCache.GetImage(Prisarix.Acad.Images.CollectionFull);
			utilitySetButton.Name = "addUtilitySetButton";
			utilitySetButton.ToolTipText = CaeProjectLocalizationDictionary.ДобавитьИндивидуальнуюКомплектацию
				.GetLocalizedString();
			utilitySetButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			utilitySetButton.AccessibleName = "_addUtulitySetButton";
			AddUtilitySetButton = utilitySetButton;
			AddUtilitySetButton.Click += AddUtilitySetButtonClick;
			AddUtilitySetButton.Enabled = false;

			// заполнение тулбара
			Strip.Items.Add(AddButton);
			Strip.Items.Add(EraseButton);
			Strip.Items.Add(UpButton);
			Strip.Items.Add(DownButton);
			Strip.Items.Add(AddUtilitySetButton);
			Strip.Click += (sender, args) => Strip.Focus();
		}


		/// <summary>Добавить.</summary>
		public ToolStripItem AddButton { get; private set; }

		/// <summary>Удалить.</summary>
		public ToolStripItem EraseButton { get; private set; }

		/// <summary>Вверх.</summary>
		public ToolStripItem UpButton { get; private set; }

		/// <summary>Вниз.</summary>
		public ToolStripItem DownButton { get; private set; }

		public ToolStripItem AddUtilitySetButton { get; private set; }

		public bool ActiveEraseBtn
		{
			set { EraseButton.Enabled = value; }
		}

		/// <summary>
		/// Установить содержимое дерева.
		/// </summary>
		/// <param name="obj">Корневой объект.</param>
		public void SetData(IAcadObject obj)
		{
			TreeControl.ClearTree();
			if (obj != null)
			{
				TreeControl.AddRoot(obj);
				TreeControl.SelectedItem = obj;
			}
			TreeControl.ExpandAll();
			PropertyPageControl.SelectObject(obj);
			DeleteExtraButtons();
			UpdateToolStripButtons(obj as IStructureCompose);
		}

		private void AddButtonClick(object sender, EventArgs e)
		{
			if (SelectedObject == null) return;
			var args = new ObjectArg(SelectedObject);
			AddItem?.Invoke(this, args);
		}

		private void EraseButtonClick(object sender, EventArgs e)
		{
			if (SelectedObject == null) return;
			var oldSelectedObject = SelectedObject;
	        var args = new ObjectArg(SelectedObject);
			DeleteItem?.Invoke(this, args);

			if (!args.Handled && SelectedObject != null) {
				if (SelectedObject is IStructureCompose structureCompose && !structureCompose.IsCanRemoveObj) {
					return;
				}

				var parent = SelectedObject.ParentObject;
				if (parent == null) {
					return;
				}

				parent.RemoveChild(SelectedObject);

				if (this.OnVertStructObjectRemoved != null && oldSelectedObject is Prisarix.Acad.NetBuilder.IVerticalStructDevice)
				{
					this.OnVertStructObjectRemoved(parent, EventArgs.Empty);
				}
			}

			if ((oldSelectedObject is { IsObjectAlive: false }))
			{
				TreeControl.ResetSelect();
			}

		}

		public event EventHandler OnVertStructObjectRemoved;

		private void UpButtonClick(object sender, EventArgs e)
		{
			var selectedObj = SelectedObject;
			if (selectedObj == null)
			{
				return;
			}
			if (UpItem != null)
			{
				var arg = new ObjectArg(selectedObj);
				UpItem(this, arg);
			}
			else
			{
				var parent = selectedObj.ParentObject;
				if (parent == null)
				{
					return;
				}
				parent.UpChild(selectedObj);
			}
			TreeControl.SelectedItem = selectedObj;
		}

		private void DownButtonClick(object sender, EventArgs e)
		{
			var selectedObj = SelectedObject;
			if (selectedObj == null)
			{
				return;
			}
			if (DownItem != null)
			{
				var arg = new ObjectArg(selectedObj);
				DownItem(this, arg);
			}
			else
			{

				var parent = selectedObj.ParentObject;
				if (parent == null)
				{
					return;
				}
				parent.DownChild(selectedObj);
			}
			TreeControl.SelectedItem = selectedObj;
		}

		private void AddUtilitySetButtonClick(object sender, EventArgs e)
		{
			if (SelectedObject == null)
			{
				return;
			}
			var args = new ObjectArg(SelectedObject);
			AddUtilitySetItem?.Invoke(this, args);
		}

		/// <summary>
		/// Выбранный объект.
		/// </summary>
		private IAcadObject SelectedObject
		{
			get { return TreeControl.SelectedItem; }
		}

		private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
		{
			var acadObject = TreeControl.SelectedItem;
			if (PropertyPageControl.PropertyGrid.SelectedObject == acadObject)
			{
				return;
			}
            DeleteExtraButtons();
			{
				AddButton.Enabled = false;
				EraseButton.Enabled = false;
				UpButton.Enabled = false;
				DownButton.Enabled = false;
			}

			if (acadObject == null)
			{
				TreeControl.ResetSelect();
			}

			if (acadObject == null)
			{
				PropertyPageControl.SelectObject(TreeControl.SelectedItem);
				if (SelectedItemChanged != null)
				{
					var arg = new ObjectArg(TreeControl.SelectedItem);
					SelectedItemChanged(this, arg);
				}
				return;
			}

			PropertyPageControl.SelectObject(acadObject);
			if (SelectedItemChanged != null)
			{
				var arg = new ObjectArg(acadObject);
				SelectedItemChanged(this, arg);
			}

			UpdateToolStripButtons(acadObject as IStructureCompose);
		}


        private void DeleteExtraButtons()
        {
            foreach (var button in _extraButtons.ToList().Where(toolStripItem => Strip.Items.OfType<ToolStripItem>().Contains(toolStripItem)))
            {
                Strip.Items.Remove(button);
            }
            _extraButtons.Clear();
        }

        private readonly List<ToolStripItem> _extraButtons = new List<ToolStripItem>();
        private void UpdateToolStripButtons(IStructureCompose obj)
		{
			if (obj == null)
			{
				AddButton.Enabled = false;
				EraseButton.Enabled = false;
				UpButton.Enabled = false;
				DownButton.Enabled = false;
				AddUtilitySetButton.Enabled = false;
			}
			else
			{
				AddButton.Enabled = obj.IsCanAddToObj;
				EraseButton.Enabled = obj.IsCanRemoveObj;
				UpButton.Enabled = obj.IsCanUpObj;
				DownButton.Enabled = obj.IsCanDownObj;
				AddUtilitySetButton.Enabled = obj is ICaePersonalUtilitySet;
			}

            if (obj is IContainerMenuItemsProvider provider)
            {
                IAcadObject selectedObject = SelectedObject;
                foreach (var item in provider.GetMenuItems())
                {
                    ContextMenuCommandItem menuItem = item;
                    Guard.ThrowIf.Variable.IsNull(menuItem, nameof(menuItem));
                    var oldDelegate = menuItem.ClickDelegate;
                    menuItem.ClickDelegate = arg =>
                    {
                        oldDelegate?.Invoke(arg);
                        TreeControl.SelectedItem = selectedObject;
                    };
                    var button = GetToolStripButton(menuItem);

                    if (button != null)
                    {
                        _extraButtons.Add(button);
                        Strip.Items.Add(button);
                    }
                }
            }
        }

        public ToolStripItem GetToolStripButton(ContextMenuCommandItem menuItem)
        {
            return CreateToolStripMenuItem(menuItem, null);  
        }

        private static ToolStripItem CreateToolStripMenuItem(ContextMenuCommandItem contextMenuItem, ToolStripItemCollection dropDownItems)
        {
            ToolStripItem toolStripItem = null;

            switch (contextMenuItem.CommandType)
            {
                case ContextMenuCommandItemType.Default:
                    // Создаём Item
                    var item = new ToolStripMenuItem(contextMenuItem.Text,
                        ImageUtils.BitmapSourceToBitmap(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(contextMenuItem.Image)));

                    item.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(contextMenuItem.DisplayStyle);

                    toolStripItem = item;

                    // Обработчик клика по кнопке
                    toolStripItem.Click += (sender, e) =>
                    {
                        contextMenuItem.ClickDelegate?.Invoke(new MenuItemClickEventArgs(new List<IItem>(), null, null));
                    };

                    // Сохраняем ContextMenu Item для того, чтобы получить доступ, например, из события клика по кнопке меню
                    toolStripItem.Tag = contextMenuItem;
                    toolStripItem.ToolTipText = contextMenuItem.ToolTip;
                    toolStripItem.AccessibleName = contextMenuItem.AutomationId;

                    // Заполняем дочерние меню
                    foreach (ContextMenuCommandItem subitem in contextMenuItem.CommandItems)
                    {
                        CreateToolStripMenuItem(subitem, item.DropDownItems);
                    }
                    break;

                case ContextMenuCommandItemType.Separator:
                    // Если это разделитель, создаём ToolStripSeparator
                    toolStripItem = new ToolStripSeparator();
                    break;

                case ContextMenuCommandItemType.DipDownButton:
                    var item2 = new ToolStripDropDownButton(contextMenuItem.Text,
                        ImageUtils.BitmapSourceToBitmap(CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(contextMenuItem.Image)));

                    item2.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(contextMenuItem.DisplayStyle);

                    toolStripItem = item2;
                    // Заполняем дочерние меню
                    foreach (ContextMenuCommandItem subitem in contextMenuItem.CommandItems)
                    {
                        // Дочерние меню создаются как DropDownItems для ToolStripDropDownButton
                        CreateToolStripMenuItem(subitem, item2.DropDown.Items);
                    }

                    break;
            }

            dropDownItems?.Add(toolStripItem);

            return toolStripItem;
        }

        /// <summary>
        /// Элемент управления, реализующий отображение дерева.
        /// </summary>
        public TreeControl TreeControl { get; private set; }

        private void PropertyValueChanged(object sender, EventArgs arg)
		{
			if (!IsSaveOnValueChange)
			{
				return;
			}
			TreeControl.SelectedItem?.SaveMe();
		}

		/// <summary>
		/// Сохранять изменения автоматически.
		/// </summary>
		public bool IsSaveOnValueChange { get; set; }

		/// <summary>
		/// Контрол показа свойств.
		/// </summary>
		public StructureComposePropertyPageControl PropertyPageControl { get; private set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			splitContainer1 = new SplitContainer();
			TreeControl = new AcadObjectTreeControl();
			_elementHost = new System.Windows.Forms.Integration.ElementHost();
			PropertyPageControl = new StructureComposePropertyPageControl();
			groupBox1 = new GroupBox();
			((ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.Location = new Point(3, 16);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(TreeControl);
			splitContainer1.Panel2.Controls.Add(_elementHost);
			splitContainer1.Size = new Size(476, 363);
			splitContainer1.SplitterDistance = 210;
			splitContainer1.TabIndex = 0;
			// 
			// _treeControl
			// 
			TreeControl.CheckBoxes = false;
			TreeControl.Dock = DockStyle.Fill;
			TreeControl.Filter = null;
			TreeControl.Location = new Point(0, 0);
			TreeControl.Name = "_treeControl";
			TreeControl.SelectedItem = null;
			TreeControl.ShowImages = false;
			TreeControl.ShowItemImage = false;
			TreeControl.Size = new Size(210, 363);
			TreeControl.TabIndex = 0;
			TreeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
			// 
			// _elementHost
			// 
			_elementHost.Dock = DockStyle.Fill;
			_elementHost.Location = new Point(0, 0);
			_elementHost.Name = "_elementHost";
			_elementHost.Size = new Size(262, 363);
			_elementHost.TabIndex = 0;
			_elementHost.Child = PropertyPageControl;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(splitContainer1);
			groupBox1.Dock = DockStyle.Fill;
			groupBox1.Location = new Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(482, 382);
			groupBox1.TabIndex = 1;
			groupBox1.TabStop = false;
			groupBox1.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Состав);
			// 
			// StructureComposeControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(groupBox1);
			Name = "StructureComposeControl";
			Size = new Size(482, 382);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
		}

        private class StructureSorter : IComparer<IItem>
        {
            public int Compare(IItem x, IItem y)
            {
                var itemContainer = x as ItemContainer;
                var isUtilitySetX = itemContainer is { ContainerOwner: Prisarix.CAE.Objects.Sets.AcadUtilitySet };
                var isUtilitySetY = y is ItemContainer { ContainerOwner: Prisarix.CAE.Objects.Sets.AcadUtilitySet };
                if (isUtilitySetX != isUtilitySetY)
                {
                    return isUtilitySetX ? 1 : -1;
                }

                return 0;
            }
        }
	}
}
