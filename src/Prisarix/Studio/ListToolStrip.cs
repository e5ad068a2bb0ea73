/*
 * Builds a tool strip with add, delete, move-up and move-down buttons and places it in the top
 * panel of a TreeControl. Each click first raises a matching cancelable event. Delete, up and down
 * then act on the tree's selected item unless a handler set Cancel, while add only raises its
 * event and leaves the adding to subscribers. TreeControl must be assigned before delete, up or
 * down is clicked, because those handlers use it directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
    /// <summary>
    /// Панель с кнопками добавления, удаления, перемещения выбранного узла дерева
    /// </summary>
    public class ListToolStrip : Component
    {
        #region Компоненты

        /// <summary>
        /// Отображаемый список
        /// </summary>
        private TreeControl _treeControl;

        private ToolStripButton _toolStripButtonAdd;
        private ToolStripButton _toolStripButtonDelete;
        private ToolStripButton _toolStripButtonUp;
        private ToolStripButton _toolStripButtonDown;
        /// <summary>
        /// InitializeComponent fills this strip with the four buttons, and the TreeControl setter
        /// moves it into the tree's panel.
        /// </summary>
        private ToolStrip _toolStrip;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создание элемента панели
        /// </summary>
        public ListToolStrip()
        {
            // The buttons exist only after InitializeComponent, so the click handlers are attached
            // after that call.
            InitializeComponent();
            _toolStripButtonAdd.Click += AddButtonClick;
            _toolStripButtonDelete.Click += EraseButtonClick;
            _toolStripButtonUp.Click += UpButtonClick;
            _toolStripButtonDown.Click += DownButtonClick;
        }

        #endregion

        #region Эвенты

        /// <summary>
        /// Эвент нажатия кнопки добавления
        /// </summary>
        public event CancelEventHandler Add;

        /// <summary>
        /// Вызов эвента нажатия кнопки добавления элемента
        /// </summary>
        /// <param name="e"></param>
        private void InvokeAdd(CancelEventArgs e) => Add?.Invoke(this, e);

        /// <summary>
        /// Эвент нажатия кнопки удаления
        /// </summary>
        public event CancelEventHandler Delete;

        /// <summary>
        /// Вызов эвента нажатия кнопки удаления
        /// </summary>
        /// <param name="e"></param>
        private void InvokeDelete(CancelEventArgs e) => Delete?.Invoke(this, e);

        /// <summary>
        /// Эвент нажатия кнопки поднятия выше
        /// </summary>
        public event CancelEventHandler Up;

        /// <summary>
        /// Вызов эвента нажатия кнопки поднятия выше
        /// </summary>
        /// <param name="e"></param>
        private void InvokeUp(CancelEventArgs e) => Up?.Invoke(this, e);

        /// <summary>
        /// Эвент нажатия кнопки спускания ниже
        /// </summary>
        public event CancelEventHandler Down;

        /// <summary>
        /// Вызов эвента нажатия кнопки спускания ниже
        /// </summary>
        /// <param name="e"></param>
        private void InvokeDown(CancelEventArgs e) => Down?.Invoke(this, e);

        private void AddButtonClick(object sender, EventArgs e)
        {
            // A handler may set Cancel, but nothing runs after the event anyway, so a subscriber
            // must create the new item itself.
            var cancelEventArgs = new CancelEventArgs(false);
            InvokeAdd(cancelEventArgs);
        }

        private void EraseButtonClick(object sender, EventArgs e)
        {
            var cancelEventArgs = new CancelEventArgs(false);
            InvokeDelete(cancelEventArgs);
            // A handler that sets Cancel stops the removal; when no item is selected, the click
            // does nothing.
            if (cancelEventArgs.Cancel)
                return;
            if (_treeControl.SelectedItem is null)
                return;
            // A root item is removed through the control, and any other item is detached from the
            // tree by clearing its Parent.
            if (_treeControl.SelectedItem.Parent is null)
                _treeControl.RemoveRoot(_treeControl.SelectedItem);
            else
                _treeControl.SelectedItem.Parent = null;
        }

        private void UpButtonClick(object sender, EventArgs e)
        {
            var cancelEventArgs = new CancelEventArgs(false);
            InvokeUp(cancelEventArgs);
            if (cancelEventArgs.Cancel)
                return;
            // The tree control moves its own selected item; this handler only honours Cancel
            // first.
            _treeControl.MoveUpSelectedItem();
        }

        private void DownButtonClick(object sender, EventArgs e)
        {
            var cancelEventArgs = new CancelEventArgs(false);
            InvokeDown(cancelEventArgs);
            if (cancelEventArgs.Cancel)
                return;
            // Mirrors the up button: it is skipped when a handler sets Cancel and otherwise moves
            // the selected item down.
            _treeControl.MoveDownSelectedItem();
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Отображаемый список
        /// </summary>
        public TreeControl TreeControl
        {
            get => _treeControl;
            set
            {
                _treeControl = value;
                // The strip goes into the tree's top panel only when this component has no Site,
                // so a sited component, as in a designer, leaves it in place; assigning null only
                // clears the field.
                if (Site is null)
                    _treeControl?.ToolBar.TopToolStripPanel.Controls.Add(_toolStrip);
            }
        }

        #endregion

        #region Реализация компонентов

        /// <summary>
        /// Необходимый код дизайнера
        /// </summary>
        private void InitializeComponent()
        {
            _toolStrip = new ToolStrip();
            _toolStripButtonAdd = new ToolStripButton();
            _toolStripButtonDelete = new ToolStripButton();
            _toolStripButtonUp = new ToolStripButton();
            _toolStripButtonDown = new ToolStripButton();
            _toolStrip.SuspendLayout();
            // 
            // _toolStrip
            // 
            _toolStrip.Items.AddRange(new ToolStripItem []
                                      {
                                              _toolStripButtonAdd,
                                              _toolStripButtonDelete,
                                              _toolStripButtonUp,
                                              _toolStripButtonDown
                                      });
            _toolStrip.Location = new System.Drawing.Point(0, 0);
            _toolStrip.Name = "_toolStrip";
            _toolStrip.Size = new System.Drawing.Size(100, 25);
            _toolStrip.TabIndex = 0;
            _toolStrip.Text = "toolStrip1";
            // 
            // _toolStripButtonAdd
            // 
            _toolStripButtonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripButtonAdd.Image = Resources.Add;
            _toolStripButtonAdd.Name = "_toolStripButtonAdd";
            _toolStripButtonAdd.Size = new System.Drawing.Size(23, 22);
            _toolStripButtonAdd.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Добавить);
            // 
            // _toolStripButtonDelete
            // 
            _toolStripButtonDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripButtonDelete.Image = Resources.Erase;
            _toolStripButtonDelete.Name = "_toolStripButtonDelete";
            _toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
            _toolStripButtonDelete.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Удалить);
            // 
            // _toolStripButtonUp
            // 
            _toolStripButtonUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripButtonUp.Image = Resources.Up;
            _toolStripButtonUp.Name = "_toolStripButtonUp";
            _toolStripButtonUp.Size = new System.Drawing.Size(23, 22);
            _toolStripButtonUp.Text = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПереместитьВверх);
            // 
            // _toolStripButtonDown
            // 
            _toolStripButtonDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripButtonDown.Image = Resources.Down;
            _toolStripButtonDown.Name = "_toolStripButtonDown";
            _toolStripButtonDown.Size = new System.Drawing.Size(23, 23);
            _toolStripButtonDown.Text = LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.ПереместитьВниз);
            _toolStrip.ResumeLayout(false);
            _toolStrip.PerformLayout();
        }

        #endregion
    }
}
