/*
 * Represents a document pattern as the root of an item tree that is loaded from and saved to a
 * file through ItemSerializer. The pattern resolves its DocSchema lazily from SchemaName.
 * CreateDefault uses that schema to add a document item and a structure item as children, while a
 * nested pattern may add only a structure and reuse the Document of its main parent. After
 * loading, IsLoading stays true until a recursive checking pass runs over the tree. Under a
 * PatternGroupItem, the Mask is parsed into MaskParts, and each value part is resolved to a schema
 * field; the result sets IsMaskValid and IsPatternValid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.PropertyVisible;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using static Prisarix.Studio.Reflection.ItemSerializer;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using PatternGroupItem = Prisarix.Kit.Doc_Core.PatternGroupItem;

namespace Prisarix.Studio.DocCore
{
    [ItemSerializable]
    public sealed class DocPattern : PatternItem, IDocPattern, Prisarix.Kit.Doc_Core.IPattern
    {
        /// <summary>
        /// Cache for DocSchema, filled on first access from the SchemaName current at that moment;
        /// once set, it is kept even if SchemaName changes later.
        /// </summary>
        private DocSchema _docSchema;

        [PropertyOrder(1)]
        [Property(Text = KitLocalizationDictionary.ВыполнятьГруппировкуСтрокПоТипам)]
        [ItemPropertySerializable]
        public bool DoGroupByTables { get; set; } = true;

        private string _mask = string.Empty;

        /// <summary>
        /// Filled by ParseFieldMask on every Mask assignment; the Tag of each value part holds the
        /// resolved field, or null when no field was found.
        /// </summary>
        public List<MaskPart> MaskParts { get; } = new();

        /// <summary>
        /// IsLoading starts true here and is cleared only by DoDelayChecking, which Load and Check
        /// run after the tree is complete.
        /// </summary>
        public DocPattern()
        {
            Text = KitLocalizationDictionary.ШаблонДокумента.GetLocalizedString();
            IsLoading = true;
            Category = KitLocalizationDictionary.СтруктураЗаписи.GetLocalizedString();

            // Expands only this pattern and its direct children; Children.Contains is evaluated on
            // each call, so children added later are also covered.
            DefaultExpandFilter = item => item == this || Children.Contains(item);
        }

        public Predicate<IItem> DefaultExpandFilter { get; }

        [PropertyOrder(1)]
        [Property(Text = PlatformLocalizationDictionary.Название)]
        [ItemPropertySerializable]
        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public DocSchema DocSchema => _docSchema ??= DocSchema.GetSchema(SchemaName);

        [ItemPropertySerializable]
        public string SchemaName
        {
            get;
            set;
        }

        public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Script };


        /// <summary>
        /// Uses the pattern's own PatternDocumentItem child when there is one; otherwise it asks
        /// the DocPattern at Parent.MainParent for its Document, so a nested pattern built with
        /// CreateSubDefault shares the main pattern's document; the guards throw when there is no
        /// parent or no document is found.
        /// </summary>
        public PatternDocumentItem Document
        {
            get
            {
                var document = GetChild<PatternDocumentItem>();
                if (document != null)
                {
                    return document;
                }

                Guard.ThrowIf.Variable.IsNull(Parent, nameof(Parent));
                var mainParent = (DocPattern)Parent.MainParent;
                Guard.ThrowIf.Argument.IsNull(mainParent, "docPattern");
                var patternDocumentItem = mainParent.Document;
                Guard.ThrowIf.Argument.IsNull(patternDocumentItem, nameof(patternDocumentItem));
                return patternDocumentItem;
            }
        }

        public PatternStructureItem Structure => GetChild<PatternStructureItem>();

        /// <summary>
        /// The document item is created first, from the schema's DocumentItemType; then the
        /// document and a new structure item are added in that order, so the Document and Structure
        /// getters can find them; failures in either block are logged with diagnostic text and are
        /// not rethrown.
        /// </summary>
        public void CreateDefault()
        {
            PatternDocumentItem patternDocumentItem = null;
            try
            {
                patternDocumentItem = Activator.CreateInstance(DocSchema.DocumentItemType) as PatternDocumentItem;
            }
            catch (Exception ex)
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine($"SchemaName=={SchemaName}");
                sb.AppendLine($"DocSchema==null ({DocSchema == null})");
                if (DocSchema != null)
                {
                    sb.AppendLine($"DocSchema.DocumentItemType==null ({DocSchema.DocumentItemType == null})");
                }
                ExceptionLogger.Log(ex, sb.ToString());
            }
            try
            {

                patternDocumentItem.Text = KitLocalizationDictionary.Документ.GetLocalizedString();
                Children.Add(patternDocumentItem);

                var patternStructureItem = new PatternStructureItem();
                Children.Add(patternStructureItem);
            }
            catch(Exception ex)
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine($"doc==null:{patternDocumentItem == null}");
                ExceptionLogger.Log(ex, sb.ToString());
            }
        }

        /// <summary>
        /// Adds only a structure, so Document falls back to the main parent's document.
        /// </summary>
        public void CreateSubDefault()
        {
            var patternStructureItem = new PatternStructureItem();
            Children.Add(patternStructureItem);
        }

        /// <summary>
        /// Returns null when the file does not deserialize into a DocPattern; otherwise it records
        /// the path and runs the delayed checking pass, which also clears IsLoading.
        /// </summary>
        public static DocPattern Load(string path)
        {
            var pattern = ItemSerializer.Serializer.Load(path) as DocPattern;
            if (pattern != null)
            {
                pattern.Path = path;
                DoDelayChecking(pattern);
            }
            return pattern;
        }

        /// <summary>
        /// Does nothing until a Path has been set by Load, SaveAs or CreateNew.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(Path))
            {
                ItemSerializer.Serializer.Save(Path, this);
            }
        }

        public string Path { get; private set; }

        /// <summary>
        /// If the serializer reports failure, Path is restored, so a failed SaveAs leaves the
        /// pattern bound to its previous file.
        /// </summary>
        public void SaveAs(string path)
        {
            var oldPath = Path;
            Path = path;
            if (!ItemSerializer.Serializer.Save(Path, this))
            {
                Path = oldPath;
            }
        }

        /// <summary>
        /// Runs CreateDefault before the first save, so the new file already holds the document and
        /// structure items; returns null when that save fails.
        /// </summary>
        public static DocPattern CreateNew(string filePath, string schemaName)
        {
            var pattern = new DocPattern { SchemaName = schemaName };
            pattern.CreateDefault();
            pattern.Path = filePath;
            return !ItemSerializer.Serializer.Save(filePath, pattern) ? null : pattern;
        }

        public bool IsLoading { get; private set; }

        /// <summary>
        /// Depth-first over the whole subtree: it clears IsLoading on every DocPattern found,
        /// including nested ones, and calls DoChecking on each PatternItem before its children.
        /// </summary>
        private static void DoDelayChecking(IItemComposite composite)
        {
            if (composite is DocPattern pattern)
            {
                pattern.IsLoading = false;
            }
            (composite as PatternItem)?.DoChecking();
            foreach (var item in composite.Children)
                if (item is IItemComposite)
                {
                    DoDelayChecking(item as IItemComposite);
                }
        }

        #region item inteface

        public override IItemComposite MainParent => this;

        /// <summary>
        /// A root pattern (no Parent) gets an empty menu; a nested pattern offers only removal.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new List<ContextMenuCommandItem>();
            if (Parent == null) return list;
            var menuDelete = new ContextMenuCommandItem("_remove", PlatformLocalizationDictionary.Удалить, null)
                                 {
                                     Image = Platform.Images.Remove,
                                     ClickDelegate = RemoveClick
                                 };
            list.Add(menuDelete);
            return list;
        }

        /// <summary>
        /// Parent is read once into a local, so the null check and the removal use the same
        /// reference.
        /// </summary>
        private void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            var parent = Parent;
            if (parent == null) return;
            parent.Children.Remove(this);
        }

        #endregion

        #region IDocPattern

        /// <summary>
        /// Repeats the same pass that Load runs, so it can be called again after edits.
        /// </summary>
        public void Check()
        {
            DoDelayChecking(this);
        }

        #endregion

        /// <summary>
        /// Every assignment, including one during deserialization, re-parses the mask, so
        /// MaskParts, IsMaskValid and IsPatternValid always follow the current text.
        /// </summary>
        [PropertyOrder(1)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ParentIsPatternGroupItem))]
        [Property(Text = KitLocalizationDictionary.Маска, EditorType = typeof(SelectObjectEditor<DocMaskSelector>), Category = KitLocalizationDictionary.Маска)]
        [ItemPropertySerializable]
        public string Mask
        {
            get => _mask;
            set
            {
                _mask = value;
                ParseFieldMask();
            }
        }

        [Property(Visible = false)]
        public bool IsMaskVisible => Parent is PatternGroupItem;

        [PropertyOrder(2)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ParentIsPatternGroupItem))]
        [Property(Text = KitLocalizationDictionary.КорректныйВвод_, Category = KitLocalizationDictionary.Маска, ReadOnly = true)]
        public bool IsMaskValid { get; set; }

        /// <summary>
        /// Splits Mask using "&lt;" and "&gt;" as delimiters and resolves only the parts flagged
        /// IsValue. With a table item, the name is looked up in the group's SchemaTable. Otherwise,
        /// if the subgroups contain that field, they are wrapped in a DocSchemaCategoryField. Any
        /// unresolved part makes IsMaskValid false.
        /// </summary>
        private void ParseFieldMask()
        {
            IsMaskValid = true;
            var groupItem = Parent as PatternGroupItem;
            MaskParts.Clear();
            MaskParts.AddRange(MaskPart.ParseMask(Mask, "<", ">"));
            foreach (var part in MaskParts)
            {
                if (!part.IsValue)
                {
                    continue;
                }

                var tableItem = groupItem.GetTableItem();
                DocSchemaTableField field = null;
                if (tableItem != null)
                {
                    // A missing SchemaTable marks the mask invalid and skips to the next part, so
                    // that part's Tag is not updated.
                    if (groupItem.SchemaTable == null)
                    {
                        IsMaskValid = false;
                        continue;
                    }
                    field = groupItem.SchemaTable.GetTableField(part.Part);
                }
                else if (groupItem.CheckSubGroupFields(part.Part))
                {
                    field = new DocSchemaCategoryField(groupItem.GetSubGroupFields(part.Part));
                }

                if (field == null)
                {
                    IsMaskValid = false;
                }
                // The Tag is stored even when it is null.
                part.Tag = field;
            }
            SetIsPatternValid();
        }

        /// <summary>
        /// Pattern validity follows mask validity and nothing else.
        /// </summary>
        private void SetIsPatternValid()
        {
            IsPatternValid = IsMaskValid;
        }
    }
}
