/*
 * The root of a pattern's structure tree. It is categorized and carries a localized "Structure"
 * title. Its context menu adds section groups and schema tables, followed by the inherited counter
 * command. Adding a table reads the DocSchema of the DocPattern at MainParent. The table is chosen
 * automatically when the schema has exactly one, or through the doc-core UI service otherwise, and
 * the pattern table type named by the table's attribute is instantiated.
 */
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.DocCore
{
    [ItemSerializable]
    public class PatternStructureItem : PatternItem
    {
        public PatternStructureItem()
        {
            IsCategorized = true;
            Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Structure);
        }

        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum> { Platform.Images.FolderOpen }; }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(Boolean onlyImage)
        {
            var lst = new List<ContextMenuCommandItem>();
            var itemAddCategory = new ContextMenuCommandItem("_addGroup", KitLocalizationDictionary.
                                                                               ДобавитьРаздел_группу.
                                                                               GetLocalizedString())
            {
                Image = Platform.Images.UpLevel,
                ClickDelegate = AddCategoryClick,
                DisplayStyle = ItemDisplayStyle.Image
            };
            lst.Add(itemAddCategory);

            var itemAddTable = new ContextMenuCommandItem("_addTable", KitLocalizationDictionary.ДобавитьТаблицу.GetLocalizedString())
            {
                Image = Platform.Images.TableAdd,
                ClickDelegate = AddTableClick,
                DisplayStyle = ItemDisplayStyle.Image
            };
            lst.Add(itemAddTable);

            // The base items are appended last, so the counter command follows these two. These
            // two are always image-only, while the base honours onlyImage.
            lst.AddRange(base.GetMenuItems(onlyImage));

            return lst;
        }

        [Property(Text = KitLocalizationDictionary.СуммироватьСтруктуруПриОбъединении)]
        [ItemPropertySerializable]
        public Boolean IsSumForEveryBaseElement { get; set; } = false;


        private void AddCategoryClick(MenuItemClickEventArgs eventArgs)
        {
            PatternGroupItem category = new PatternDocCategoryItem();
            Children.Add(category);
        }

        private void AddTableClick(MenuItemClickEventArgs eventArgs)
        {
            // The cast throws when MainParent is not a DocPattern.
            DocSchema docSchema = ((DocPattern)MainParent).DocSchema;

            // A schema without tables adds nothing and shows no selection.
            if (docSchema.SchemaTables.Count == 0) { return; }
            DocSchemaTable table = null;
            if (docSchema.SchemaTables.Count == 1)
            {
                table = docSchema.SchemaTables[0];
            }
            else
            {
                CwPlatform.
                    ResolveNotNull<IDocCoreUIService>().
                    SelectTables(out table, docSchema.SchemaTables);
            }

            // This covers the selection service leaving table null, so nothing is added.
            if (table == null)
            {
                return;
            }
            // The type must have a parameterless constructor. A type that does not derive from
            // PatternTableItem gives null from the as-cast, so nothing is added.
            var item = Activator.CreateInstance(table.TableAttribute.PatternTableItemType) as PatternTableItem;

            if (item != null)
            {
                // Text comes from the attribute's localized text, and Name is the schema table's
                // name.
                item.Text = LocalizationManager.Localize(table.TableAttribute.Text);
                item.Name = table.Name;
                Children.Add(item);
            }
        }
    }
}
