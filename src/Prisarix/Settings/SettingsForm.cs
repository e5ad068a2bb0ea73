/*
 * Builds the settings window. Each ISettingsControl becomes a tree item nested under folder items
 * for its category path, and every page control is stacked in the right panel. InitSettingsTabs
 * fills _rootItems, hands the roots to the tree and picks the starting page. Each tree selection
 * shows only that page and stores its type in a static field, so a later form opened without a
 * default tab starts on the same page type. Closing unhooks the selection handler and empties the
 * root list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;

namespace Prisarix.Settings
{
    /// <summary>
    /// Форма с настройками приложения
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Shared by every form instance. It is rewritten on each selection change and becomes null
        /// when nothing is selected.
        /// </summary>
        private static Type _lastSelectedControlType;

        private readonly List<SettingsItem> _rootItems = new List<SettingsItem>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
            _treeControl.SelectedItemChanged += TreeControlSelectedItemChanged;
            // These override the designer's false values. KeyPreview lets Escape close the form
            // whichever page has focus.
            _treeControl.ShowImages = true;
            ShowInTaskbar = true;
            KeyPreview = true;
        }

        /// <summary>
        /// Добавляет новый таб в форму с настройками
        /// </summary>
        /// <param name="settingsTabs">Все табы</param>
        /// <param name="defaultTab">Тип одного из элементов, переданных в <paramref name="settingsTabs"/>>. 
        /// Элемент с типом <paramref name="defaultTab"/> будет активирован при открытии диалогового окна</param>
        public void InitSettingsTabs(List<ISettingsControl> settingsTabs, Type defaultTab)
        {
            SettingsItem selectedItem = null;
            // An explicit defaultTab overrides the remembered page; matching is by the exact
            // runtime type of the page control, or of the WPF control a wrapped page shows.
            var currentTab = defaultTab ?? _lastSelectedControlType;

            foreach (var tab in settingsTabs)
            {
                var item = AddItem(tab);

                // If several pages have the matching type, the last one added wins.
                if (PageType(tab) == currentTab)
                {
                    selectedItem = item;
                }
            }

            // The fallback checks root items only, and compares against defaultTab rather than the
            // remembered type. It uses the raw WinForms control type, so a wrapped WPF page
            // matches here only by its wrapper type. A category root resolves to its first leaf's
            // page.
            if (selectedItem == null)
            {
                foreach (var rootItem in _rootItems)
                {
                    if (rootItem.Control.Control.GetType() == defaultTab)
                    {
                        selectedItem = rootItem;
                    }
                }
            }

            foreach (var rootItem in _rootItems)
            {
                _treeControl.AddRoot(rootItem);
            }

            // Roots go to the tree only after every page is grouped, then every folder is opened.
            _treeControl.ExpandAll();

            if (selectedItem != null)
            {
                _treeControl.SelectedItem = selectedItem;
            }
        }

        private SettingsItem AddItem(ISettingsControl control)
        {
            // children starts as the root list and moves down one folder per path segment,
            // skipping empty segments. For example, "A\\B" and "A\\\\B" both place the page under
            // root A, then child B, creating either folder when no sibling has that text.
            var children = (IList)_rootItems;
            if (!string.IsNullOrEmpty(control.Category))
            {
                var categories = control.Category.Split('\\');
                foreach (var categoryString in categories)
                {
                    if (!string.IsNullOrEmpty(categoryString))
                    {
                        var category = children.Cast<SettingsItem>().FirstOrDefault(cat => cat.Text == categoryString);
                        if (category == null)
                        {
                            category = new SettingsItem { Text = categoryString, Image = Images.Folder };
                            children.Add(category);
                        }

                        // If Children is not an IList, children becomes null and the page is left
                        // out of the tree. Its control is still added to the panel below.
                        children = category.Children as IList;
                    }
                }
            }

            var item = new SettingsItem { Text = control.Text, Control = control, Image = Images.SheetOfPaper };
            children?.Add(item);

            // Every page control is docked and added to the right panel now. Which page is visible
            // is settled on each selection change.
            control.Control.Dock = DockStyle.Fill;
            _settingsFromSplitContainer.Panel2.Controls.Add(control.Control);

            return item;
        }

        private void TreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            var selectedItem = _treeControl.SelectedItem as SettingsItem;
            Control controlToShow = null;
            // Finds the panel control that is the selected item's page. For a folder item, that is
            // its first leaf's page.
            foreach (Control tabControl in _settingsFromSplitContainer.Panel2.Controls)
            {
                if (selectedItem != null)
                {
                    if (ReferenceEquals(selectedItem.Control.Control, tabControl))
                    {
                        tabControl.BringToFront();
                        controlToShow = tabControl;
                        break;
                    }
                }
            }

            // Pages are hidden only when a match was found. Clearing the selection leaves the
            // panel showing whatever it showed before.
            if (controlToShow != null)
            {
                foreach (Control control in _settingsFromSplitContainer.Panel2.Controls)
                {
                    control.Visible = false;
                }

                controlToShow.Visible = true;
            }

            if (selectedItem != null)
            {
                // Stores the type that PageType gives, so a WPF page is remembered by its WPF
                // control type and matched that way by the next InitSettingsTabs.
                _lastSelectedControlType = PageType(selectedItem.Control);
            }
            else
            {
                _lastSelectedControlType = null;
            }
        }

        /// <summary>
        /// The type a page is known by: the WPF control's for a wrapped WPF page, else the page control's.
        /// </summary>
        private static Type PageType(ISettingsControl tab)
        {
            var control = tab?.Control;
            // For a wrapped WPF page, returns the wrapped control's type, so callers can pass the
            // WPF type as defaultTab. A null tab or control yields null.
            return control is WpfToWindowsFormsControl wpf ? wpf.WpfControl.GetType() : control?.GetType();
        }

        private void CloseBtnClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <inheritdoc />
        protected override void OnClosed(EventArgs e)
        {
            // Unhooks the tree handler and drops the item references held by the form.
            _treeControl.SelectedItemChanged -= TreeControlSelectedItemChanged;

            _rootItems.Clear();
            
            base.OnClosed(e);
        }

        private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            // This catches Escape before the focused page because KeyPreview is set in the
            // constructor.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private sealed class SettingsItem : Studio.Tree.ItemCompositeSingleImage
        {
            private ISettingsControl _control;

            /// <summary>
            /// A folder item has no page of its own, so it returns its first child's page,
            /// descending until it reaches a leaf. A folder always has a child here, because
            /// AddItem creates folders only on the way to adding a page.
            /// </summary>
            public ISettingsControl Control 
            {
                get
                {
                    if (_control == null && Children.Count > 0)
                    {
                        return (Children[0] as SettingsItem).Control;
                    }

                    return _control;
                }
                set => _control = value;
            }

            public SettingsItem()
                : base(null)
            {
            }
        }
    }
}
