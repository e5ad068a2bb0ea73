/*
 * A section node inside a pattern structure. It starts with a localized category title and an end
 * space line, and it exposes its Text and DoCategoryGrouping as serialized editor properties in
 * that order. It finds its table by asking its parent group.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.Kit.Localization;

namespace Prisarix.Studio.DocCore
{
    [ItemSerializable]
    public sealed class PatternDocCategoryItem : PatternGroupItem
    {
        public PatternDocCategoryItem()
        {
            this.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Category);
            HasEndSpaceLine = true;
        }
        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum> { Platform.Images.Folder }; }
        }

        [Property(Text = PlatformLocalizationDictionary.Name, Category = KitLocalizationDictionary.СвойстваПоля), PropertyOrder(1)]
        [ItemPropertySerializable]
        public override String Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [Property(Text = KitLocalizationDictionary.ГруппироватьПоРазделу, Category = KitLocalizationDictionary.СвойстваПоля), PropertyOrder(2)]
        [ItemPropertySerializable]
        public override Boolean DoCategoryGrouping { get; set; }

        public override IPatternTableItem GetTableItem()
        {
            // The lookup climbs through PatternGroupItem parents until one answers. A
            // PatternTableItem returns itself, so a category nested under a table resolves to that
            // table. The result is null when the parent is not a PatternGroupItem.
            return (Parent as PatternGroupItem)?.GetTableItem();
        }
    }
}
