/*
 * Describes one context-menu command: its localized text, image, click handlers, check state and
 * display style. It inherits ContextMenuCommandCollection, so any command can hold its own child
 * commands and act as a sub-menu. The factory overrides decide what those children look like.
 * Changes to Checked are reported through INotifyPropertyChanged.
 */
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using System;
using System.ComponentModel;

namespace Prisarix.Studio.Tree
{
    public class ContextMenuCommandItem : ContextMenuCommandCollection, INotifyPropertyChanged
    {
        private bool _checked;

        /// <summary>
        /// Depends only on whether an image is set, not on DisplayStyle.
        /// </summary>
        public bool ShowText => Image == null;

        /// <summary>
        /// Same as the main constructor with no image.
        /// </summary>
        public ContextMenuCommandItem(string name, object text, MenuItemClickDelegate click) : this(name, text, null,
            click)
        {
        }

        public ItemDisplayStyle DisplayStyle { get; set; } = ItemDisplayStyle.ImageAndText;

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// The name becomes AutomationId. A non-null text is localized once and used for both Text
        /// and ToolTip; a null text leaves both unset.
        /// </summary>
        public ContextMenuCommandItem(string name, object text = null, Enum image = null, MenuItemClickDelegate clickDelegate = null)
        {
            AutomationId = name;
            if (text != null)
            {
                Text = ToolTip = LocalizationManager.Localize(text);
            }
            Image = image;
            ClickDelegate = clickDelegate;
        }

		public string Text { get; set; }

        public string AutomationId { get; set; }

        public Enum Image { get; set; }

        public MenuItemClickDelegate ClickDelegate { get; set; }

        public MenuItemClickDelegate BeforeClickDelegate { get; set; }

        public ContextMenuCommandItemType CommandType { get; set; }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value does not change.
        /// </summary>
        public bool Checked
        {
            get => _checked;
            set
            {
                _checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public bool CheckOnClick { get; set; }

        public string ToolTip { get; set; }

        /// <summary>
        /// Drop-down children get the same MenuItem command type and display style as plain
        /// children; only their AutomationId differs ("dropDown" versus "menuItem").
        /// </summary>
        public override ContextMenuCommandItem CreateDropDownItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            return new ContextMenuCommandItem("dropDown", text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.MenuItem,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
        }

        public override ContextMenuCommandItem CreateMenuItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            return new ContextMenuCommandItem("menuItem", text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.MenuItem,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
