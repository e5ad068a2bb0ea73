/*
 * Adds a tool strip with three buttons that switch the hosted ListView between large icons, small
 * icons and details. Initialize must be called once before the buttons exist. Each click sets the
 * View and then, through CheckCurrentButton, leaves only the clicked button checked. The large
 * icon button starts checked, matching the LargeIcon view that a WinForms ListView uses by
 * default.
 */
using System.Windows.Forms;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Forms
{
    public sealed class ListView : ListControlExtension
    {
        private ToolStripButton _largeIconButton;
        private ToolStripButton _smallIconButton;
        private ToolStripButton _detailsButton;

        public ListView(ListControl listControl) : base(listControl)
        {

        }

        public void Initialize()
        {
            var toolStrip = AddToolStrip();
            toolStrip.Name = "listView";

            // The as cast relies on the tool strip creating a ToolStripButton for a text entry,
            // and the next lines would fail on null otherwise.
            _largeIconButton = toolStrip.Items.Add(LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Значки)) as ToolStripButton;
            _largeIconButton.Checked = true;
            _largeIconButton.Image = ImageCache.GetImage(Images.LargeIcon);
            _largeIconButton.Name = "largeIconButton";
            _largeIconButton.ToolTipText = LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Значки);
            _largeIconButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _largeIconButton.Click += _largeIconButton_Click;

            _smallIconButton = toolStrip.Items.Add(LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Список)) as ToolStripButton;
            _smallIconButton.Image = ImageCache.GetImage(Images.SmallIcon);
            _smallIconButton.Name = "smallIconButton";
            _smallIconButton.ToolTipText = LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Список);
            _smallIconButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _smallIconButton.Click += _smallIconButton_Click;

            _detailsButton = toolStrip.Items.Add(LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Таблица)) as ToolStripButton;
            _detailsButton.Image = ImageCache.GetImage(Images.Details);
            _detailsButton.Name = "detailsButton";
            _detailsButton.ToolTipText = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Таблица);
            _detailsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _detailsButton.Click += _detailsButton_Click;

        }

        private void _largeIconButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = View.LargeIcon;
            // Only this handler forces a repaint after the view changes.
            _listControl.ListView.Refresh();
            CheckCurrentButton(sender as ToolStripButton);
        }

        private void _smallIconButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = View.SmallIcon;
            CheckCurrentButton(sender as ToolStripButton);
        }

        private void _detailsButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = View.Details;
            CheckCurrentButton(sender as ToolStripButton);
        }

        /// <summary>
        /// Clears all three buttons before checking the given one, so exactly one stays checked.
        /// The sender must be one of these buttons.
        /// </summary>
        private void CheckCurrentButton(ToolStripButton button)
        {
            _largeIconButton.Checked = false;
            _smallIconButton.Checked = false;
            _detailsButton.Checked = false;
            button.Checked = true;
        }
    }
}
