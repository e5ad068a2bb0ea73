/*
 * Static helpers that turn a ToolStripItem supplied by the caller into one of the standard toolbar
 * commands. Each assigns the same five properties: a fixed Name, a localized Text, an image from
 * ImageCache, a localized tooltip and image-only display. None of them attach a Click handler, so
 * the caller still wires up what the item does. The class keeps no state of its own.
 */
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;
using System.Windows.Forms;
using Prisarix.Controls.UI.Localization;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Each helper fills in the item it is given and returns that same instance, so it can wrap a
    /// newly created item inline. A null item fails at the first assignment.
    /// </summary>
    public sealed class CreateButton
    {
        /// <summary>
        /// All five properties are overwritten, so applying a second helper to the same item
        /// replaces every trace of the first.
        /// </summary>
        public static ToolStripItem Add(ToolStripItem addButton)
        {
            // The Name is fixed per helper. Two items set up by the same helper in one ToolStrip
            // share it, and a lookup by key finds only the first.
            addButton.Name = "addButton";
            addButton.Text = PlatformLocalizationDictionary.Добавить.Localize();
            addButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Add);
            addButton.ToolTipText = PlatformLocalizationDictionary.СоздатьНовыйЭлемент_.Localize();
            // With Image display the Text is not drawn. The hover text comes from ToolTipText,
            // which every helper sets explicitly.
            addButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return addButton;
        }

        /// <summary>
        /// The Text comes from the platform dictionary and the tooltip from the studio dictionary.
        /// The tooltip therefore reads as a longer description than the caption.
        /// </summary>
        public static ToolStripItem Copy(ToolStripItem copyButton)
        {
            copyButton.Name = "copyButton";
            copyButton.Text = PlatformLocalizationDictionary.Копировать.Localize();
            copyButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Copy);
            copyButton.ToolTipText = StudioKitLocalizationDictionary.ДобавитьКопиюЭлемента.GetLocalizedString();
            copyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return copyButton;
        }

        /// <summary>
        /// Name is assigned after Text and Image here, unlike in Add and Copy. The properties are
        /// independent, so the order has no effect on the result.
        /// </summary>
        public static ToolStripItem Erase(ToolStripItem eraseButton)
        {
            eraseButton.Text = PlatformLocalizationDictionary.Удалить.Localize();
            eraseButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Erase);
            eraseButton.Name = "eraseButton";
            eraseButton.ToolTipText = StudioKitLocalizationDictionary.УдалитьЭлемент.GetLocalizedString();
            eraseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return eraseButton;
        }

        public static ToolStripItem Up(ToolStripItem upButton)
        {
            // The text and the tooltip are taken from different dictionaries under the same key
            // name.
            upButton.Text = KitLocalizationDictionary.ВверхНаОдинЭлемент.GetLocalizedString();
            upButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Up);
            upButton.Name = "upButton";
            upButton.ToolTipText = ControlsUILocalizationDictionary.ВверхНаОдинЭлемент.GetLocalizedString();
            upButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return upButton;
        }

        /// <summary>
        /// Mirrors Up: the same key name is looked up in the kit dictionary for Text and in the
        /// controls dictionary for the tooltip.
        /// </summary>
        public static ToolStripItem Down(ToolStripItem downButton)
        {
            downButton.Text = KitLocalizationDictionary.ВнизНаОдинЭлемент.GetLocalizedString();
            downButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Down);
            downButton.Name = "downButton";
            downButton.ToolTipText = ControlsUILocalizationDictionary.ВнизНаОдинЭлемент.GetLocalizedString();
            downButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return downButton;
        }

        /// <summary>
        /// Only the look is set here. Nothing in this helper sorts anything; the caller's Click
        /// handler must do that.
        /// </summary>
        public static ToolStripItem Sort(ToolStripItem sortButton)
        {
            sortButton.Text = StudioKitLocalizationDictionary.Сортировать.GetLocalizedString();
            sortButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Sort);
            sortButton.Name = "sortButton";
            sortButton.ToolTipText = StudioKitLocalizationDictionary.СортироватьВАлфавитномПорядке_.GetLocalizedString();
            sortButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return sortButton;
        }

        /// <summary>
        /// The caption names property categories while the tooltip names grouping. They come from
        /// two dictionaries under different keys.
        /// </summary>
        public static ToolStripItem Categorize(ToolStripItem categorizeButton)
        {
            categorizeButton.Text = KitLocalizationDictionary.КатегорииСвойств.GetLocalizedString();
            categorizeButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Categorize);
            categorizeButton.Name = "categorizeButton";
            categorizeButton.ToolTipText = StudioKitLocalizationDictionary.Группировать_.GetLocalizedString();
            categorizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return categorizeButton;
        }

        /// <summary>
        /// The Text is built with Localize on the platform dictionary, and the tooltip with
        /// GetLocalizedString on the studio dictionary.
        /// </summary>
        public static ToolStripItem Properties(ToolStripItem propertiesButton)
        {
            propertiesButton.Text = PlatformLocalizationDictionary.СвойстваЭлемента.Localize();
            propertiesButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Properties);
            propertiesButton.Name = "propertiesButton";
            propertiesButton.ToolTipText = StudioKitLocalizationDictionary.ПоказатьСвойства_.GetLocalizedString();
            propertiesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return propertiesButton;
        }

        public static ToolStripItem Replace(ToolStripItem replaceButton)
        {
            replaceButton.Text = StudioKitLocalizationDictionary.Заменить.GetLocalizedString();
            // This helper draws on the Update image, not one named after Replace. Changing the
            // Update image therefore also changes this item.
            replaceButton.Image = ImageCache.GetImage(Prisarix.Studio.Images.Update);
            replaceButton.Name = "replaceButton";
            replaceButton.ToolTipText = StudioKitLocalizationDictionary.ЗаменитьЭлемент.GetLocalizedString();
            replaceButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return replaceButton;
        }
    }
}
