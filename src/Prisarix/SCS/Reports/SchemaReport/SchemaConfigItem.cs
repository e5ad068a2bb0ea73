/*
 * Base for one named report configuration shown in the schema tree. Subclasses supply default
 * values, and the name is stored in the item's base Text so that it also serves as the tree
 * caption and is saved as a property.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.SCS.Reports.SchemaReport
{
    public abstract class SchemaConfigItem: ItemComposite
    {
        /// <summary>
        /// Called on every new configuration before its name is assigned, for both the default
        /// entry and entries the user creates.
        /// </summary>
        public abstract void SetDefault();

        /// <summary>
        /// Заполняет пустой параметр значением по умолчанию
        /// </summary>
        public abstract void SetEmptyDataToDefault();
        /// <summary>
        /// Имя конфигурации
        /// </summary>
        [Property(Text = StudioKitLocalizationDictionary.CaseName, Category = StudioKitLocalizationDictionary.CaseCommon)]
        [PropertyOrder(10)]
        [ColumnInfo(Name = "ConfNamet")]
        [ItemPropertySerializable]
        public string ConfName { get => base.Text; set => base.Text = value; }
        public override IEnumerable<System.Enum> Images => new List<System.Enum>() { Prisarix.ObjectLib.WireCommon.Db.Images.TreeView };
        /// <summary>
        /// ConfName reads base.Text, so the caption and the name are always the same value.
        /// </summary>
        public override string Text => ConfName;
    }
}
