/*
 * Maps an ItemDisplayStyle value onto the matching WinForms ToolStripItemDisplayStyle.
 */
using System.Windows.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    public static class ToolStripItemDisplayStyleConverter
    {
        /// <summary>
        /// None, Image and Text map to the members of the same name, and every other value,
        /// including undefined ones, falls back to ImageAndText.
        /// </summary>
        public static ToolStripItemDisplayStyle ConvertDisplayStyle(this ItemDisplayStyle itemDisplayStyle) => itemDisplayStyle switch
        {
            ItemDisplayStyle.None => ToolStripItemDisplayStyle.None,
            ItemDisplayStyle.Image => ToolStripItemDisplayStyle.Image,
            ItemDisplayStyle.Text => ToolStripItemDisplayStyle.Text,
            _ => ToolStripItemDisplayStyle.ImageAndText,
        };
    }
}
