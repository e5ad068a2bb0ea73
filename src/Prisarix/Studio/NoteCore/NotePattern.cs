/*
 * Root of a note pattern tree, bound to a document schema by SchemaName and stored as XML through
 * the shared ItemSerializer. Load, CreateNew, Save and SaveAs keep Path in step with the file on
 * disk. Load runs the delayed check over the whole tree and may convert old note types. Process
 * and GetPatternItems pick the NotePatternItem children whose schema table type fits an object or
 * type. Lookups by type are cached per pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.NoteCore
{
    [ItemSerializable]
    public class NotePattern : NoteItem, INotePattern, Prisarix.Kit.Doc_Core.IPattern
    {
        private readonly INoteSettingsManager _noteSettingsManager;

        public NotePattern()
        {
            // The settings manager is resolved at construction, so it must be registered before
            // any pattern exists, including those the serializer creates through Activator.
            _noteSettingsManager = CwPlatform.ResolveNotNull<INoteSettingsManager>();
            // Patterns start in loading state; DoDelayChecking is what clears it.
            IsLoading = true;
            IsCategorized = true;
            // The default filter is true only for this pattern node itself, not for its children.
            DefaultExpandFilter = item => ReferenceEquals(item, this);
        }

        #region Presentation

        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Platform.Images.Значок_выноски };

        public override string Text => KitLocalizationDictionary.Выноски.GetLocalizedString();

        /// <summary>
        /// Read-only mode yields an empty menu; otherwise the only entry adds a pattern item.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var result = new List<ContextMenuCommandItem>();
            if (!isReadOnly)
            {
                var addItem = new ContextMenuCommandItem("_addNote", KitLocalizationDictionary.ДобавитьВыноску.GetLocalizedString(), null, null)
                              {
                                  Image = Prisarix.Platform.Images.Папка,
                                  ClickDelegate = AddClick
                              };
                result.Add(addItem);
            }
            return result;
        }

        #endregion Presentation

        /// <summary>
        /// Picks a schema table and appends a new pattern item for it. Zero tables does nothing.
        /// One table is taken directly. Several tables ask the user through the document UI
        /// service, and a null choice does nothing.
        /// </summary>
        private void AddClick(MenuItemClickEventArgs eventArgs)
        {
            DocSchema schema = DocSchema;
            if (schema.SchemaTables.Count == 0)
                return;
            DocSchemaTable schemaTable;
            if (schema.SchemaTables.Count == 1)
                schemaTable = schema.SchemaTables[0];
            else
                CwPlatform.ResolveNotNull<IDocCoreUIService>().SelectTables(out schemaTable, schema.SchemaTables);

            if (schemaTable == null) return;

            // The item class comes from the schema's DocumentItemType; an instance that is not a
            // NotePatternItem is dropped without adding anything.
            if (Activator.CreateInstance(schema.DocumentItemType) is not NotePatternItem notePatterItem)
                return;
            // CreateDefault runs before TypeName and Name are assigned and before the item joins
            // Children.
            notePatterItem.CreateDefault();

            notePatterItem.TypeName = schemaTable.Name;
            notePatterItem.Name = schemaTable.TableAttribute.Text.Localize();
            Children.Add(notePatterItem);
        }

        public bool IsLoading { get; set; }
        public override DocSchema DocSchema
        {
            get
            {
                // The schema is looked up by SchemaName on first use and cached; if none is found,
                // the guard throws.
                if (_docSchema == null)
                    _docSchema = DocSchema.GetSchema(SchemaName);
                Guard.ThrowIf.Variable.IsNull(_docSchema, nameof(_docSchema));
                return _docSchema;
            }
        }

        #region Опеределение файла источника

        [ItemPropertySerializable]
        public string SchemaName { get; set; }

        #endregion Опеределение файла источника

        #region DelayChecking

        /// <summary>
        /// Walks the tree depth-first in pre-order. Each NotePattern node has IsLoading cleared,
        /// then every NoteItem node runs DoChecking, then the walk recurses into children that are
        /// composites. Children that are not composites are skipped.
        /// </summary>
        public static void DoDelayChecking(IItemComposite composite)
        {
            var item = composite as NotePattern;
            // IsLoading is cleared before DoChecking runs on the same node.
            if (item != null) item.IsLoading = false;
            (composite as NoteItem)?.DoChecking();
            foreach (IItem child in composite.Children)
            {
                var comp = child as IItemComposite;
                if (comp != null)
                    DoDelayChecking(comp);
            }
        }

        #endregion

        #region Сохранение и загрузка паттерна

        public void Save()
        {
            // Without a Path nothing is written; only Load, CreateNew and SaveAs set it.
            if (string.IsNullOrEmpty(Path))
                return;
            ItemSerializer.Serializer.Save(Path, this);
        }

        public string Path { get; private set; }

        public void SaveAs(string path)
        {
            // Path is switched first because Save writes to Path. If saving fails, the old path is
            // restored: a path with no directory part such as "a.xml" makes the serializer return
            // false, so Path reverts.
            string oldPath = Path;
            Path = path;
            if (!ItemSerializer.Serializer.Save(Path, this))
                Path = oldPath;
        }

        #endregion Сохранение и загрузка паттерна

        #region Постобработка паттерна
        public void Check()
        {
            DoDelayChecking(this);
        }
        #endregion


        /// <summary>
        /// Returns null if the file is missing, unreadable or its root is not a NotePattern.
        /// Otherwise Path is set and the tree is checked.
        /// </summary>
        public static NotePattern? Load(string path)
        {
            var obj = ItemSerializer.Serializer.Load(path);
            if (obj is not NotePattern notePattern) return null;
            notePattern.Path = path;
            DoDelayChecking(notePattern);
            // The validity test and the old-type conversion run after checking, on the fully
            // loaded tree.
            if (!notePattern.IsPatternValid)
                OldNoteTypesService.TryConvertOldTypes(notePattern);
            return notePattern;
        }

        /// <summary>
        /// Writes the new, childless pattern to disk at once. If that write fails, null is
        /// returned; Path is set only after success.
        /// </summary>
        public static NotePattern? CreateNew(string filePath, string schemaName)
        {
            var result = new NotePattern { SchemaName = schemaName };
            if (!ItemSerializer.Serializer.Save(filePath, result))
                return null;
            result.Path = filePath;
            return result;
        }

        #region Обработка объекта
        /// <summary>
        /// Joins the output of every pattern item whose table type matches the object's runtime
        /// type, in Children order. Items without a schema table are skipped.
        /// </summary>
        public List<string> Process(object obj)
        {
            List<string> result = new List<string>();
            foreach (NotePatternItem patternItem in Children.OfType<NotePatternItem>())
            {
                if (patternItem.SchemaTable is { } && patternItem.SchemaTable.TableType.IsInstanceOfType(obj))
                    result.AddRange(patternItem.Process(obj));
            }
            return result;
        }

        #endregion Обработка объекта

        /// <summary>
        /// Exact, case-sensitive name match among the items GetPatternItems gives for the type;
        /// null if none matches.
        /// </summary>
        public INotePatternItem? GetPatternItem(Type type, string patternItemName)
        {
            return GetPatternItems(type).FirstOrDefault(patternItem => patternItem.Name == patternItemName);
        }
        /// <summary>
        /// Unlike the other overloads, this one searches the settings manager's items for the given
        /// file, not this pattern's children.
        /// </summary>
        public INotePatternItem? GetPatternItem(Type type, string patternItemName, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Guard.ThrowIf.Argument.IsNull(patternItemName, nameof(patternItemName));
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            return _noteSettingsManager
                .GetAllPatternItems(type, fileName)
                .FirstOrDefault(patternItem => patternItem.Name == patternItemName);
        }

        #region Методы

        /// <summary>
        /// Получить все шаблоны объектов, зарегистрированные текущим шаблоном,
        /// с указанным типом объекта
        /// </summary>
        /// <param name="type">Тип объекта</param>
        /// <returns>Список шаблонов объектов</returns>
        public List<NotePatternItem> GetPatternItems(Type type)
        {
            // The list for a type is built on the first call and then served from the cache, so it
            // reflects Children as they were at that call.
            if (_typeDict.TryGetValue(type, out List<NotePatternItem> result))
                return result;
            var list = new List<NotePatternItem>();
            foreach (NotePatternItem patternItem in Children.OfType<NotePatternItem>())
            {
                // IsAssignableFrom keeps items whose table type is the given type or a base of it.
                // For example, a table of type Base matches a query for Derived.
                if (patternItem.SchemaTable is { } && patternItem.SchemaTable.TableType.IsAssignableFrom(type))
                    list.Add(patternItem);
            }
            _typeDict.Add(type, list);
            return list;
        }

        public List<INotePatternItem> PatternItems => this.GetChildren<INotePatternItem>();

        /// <summary>
        /// Returns the first item for the type whose Category equals the text; PatternType on the
        /// item edits that same Category.
        /// </summary>
        public NotePatternItem? GetPatternItemByCategory(Type type, string category)
        {
            foreach (NotePatternItem patternItem in GetPatternItems(type))
            {
                if (patternItem.Category == category)
                    return patternItem;
            }
            return null;
        }

        public INotePatternItem? GetPatternItem(string typeName, string patternItemName)
        {
            // The table is resolved by name through the schema, then the lookup defers to the
            // type-based overload; an unknown name gives null.
            DocSchemaTable? schemaTable = DocSchema?.GetTable(typeName);
            if (schemaTable == null)
                return null;
            return GetPatternItem(schemaTable.TableType, patternItemName);
        }

        #endregion Методы

        public Predicate<IItem> DefaultExpandFilter { get; }
        /// <summary>
        /// Filled only by GetPatternItems, one entry per queried type.
        /// </summary>
        private readonly Dictionary<Type, List<NotePatternItem>> _typeDict = new();
        private DocSchema _docSchema;
    }
}
