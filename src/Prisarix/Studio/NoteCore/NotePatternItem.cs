/*
 * One pattern entry under a NotePattern, bound by TypeName to a table of the pattern's schema.
 * Process passes an object to each NotePipelineItem child and joins their string output. Its
 * context menu adds string and string-list children, copies the entry into the same parent, or
 * removes it. The displayed Text is built from the schema table text and Name.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.DocCore;
using System.Linq;

// ReSharper disable SuggestBaseTypeForParameter

namespace Prisarix.Studio.NoteCore
{
    [ItemSerializable]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class NotePatternItem : NoteItem, INotePatternItem
    {
        private DocSchemaTable? _schemaTable;

        /// <summary>
        /// New items allow string and string-list children; Copy carries this flag over.
        /// </summary>
        public NotePatternItem() => AllowAddPipelines = true;

        #region Подача объекта

        /// <summary>
        /// Output follows Children order, and only NotePipelineItem children take part.
        /// </summary>
        public IEnumerable<string> Process(Object obj)
        {
            List<String> result = new List<String>();
            foreach (NotePipelineItem pipelineItem in Children.OfType<NotePipelineItem>())
                result.AddRange(pipelineItem.Process(obj));
            return result;
        }

        #endregion

        #region Весиалы и дополнительная информация

        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Platform.Images.Мьюон };

        public override string Text
        {
            get
            {
                // A table text of "Wall" and Name "Main" gives "[Wall]: Main"; without a table it
                // gives "[-]: Main".
                string typeText = "-";
                if (SchemaTable != null)
                    typeText = SchemaTable.Text;
                return "[" + typeText + "]: " + Name;
            }
        }

        #endregion

        #region Атрибуты

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Основные)]
        [ItemPropertySerializable]
        public override string Name
        {
            get => base.Name;
            set
            {
                // Text includes Name, so OnTextChanged is raised after the base value is stored.
                base.Name = value;
                OnTextChanged();
            }
        }

        #endregion

        /// <summary>
        /// Получить или установить название типа докуммента
        /// </summary>
        [ItemPropertySerializable]
        public string TypeName { get; set; }

        #region Шаблон объекта

        public override DocSchemaTable? SchemaTable
        {
            get
            {
                // The table is resolved through the owning NotePattern's schema by TypeName, and
                // kept once found. Until that succeeds, every read retries the lookup.
                if (_schemaTable == null)
                    _schemaTable = (MainParent as NotePattern)!.DocSchema.GetTable(TypeName);
                return _schemaTable;
            }
        }

        #endregion Шаблон объекта

        #region Элементы меню

        /// <summary>
        /// Read-only gives an empty menu. The string and string-list entries appear only when
        /// AllowAddPipelines is true. Copy appears only with a parent, and Remove appears in every
        /// editable case.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> result = new();
            if (isReadOnly)
                return result;
            if (AllowAddPipelines)
            {
                ContextMenuCommandItem addStr = new("_addString", KitLocalizationDictionary.ДобавитьСтроку.GetLocalizedString(), null, null)
                {
                    Image = Prisarix.Platform.Images.Простая_строка,
                    ClickDelegate = AddStringClick
                };
                result.Add(addStr);

                ContextMenuCommandItem addStrList = new("_addStringList", KitLocalizationDictionary.ДобавитьСписокСтрок.GetLocalizedString(), null, null)
                {
                    Image = Prisarix.Platform.Images.Значок_списка_строк,
                    ClickDelegate = AddStringListClick
                };
                result.Add(addStrList);
            }
            if (Parent != null)
            {
                ContextMenuCommandItem addCopy = new("_addCopy", PlatformLocalizationDictionary.Копировать, null, null)
                {
                    Image = Prisarix.Platform.Images.Копия,
                    ClickDelegate = AddCopy
                };
                result.Add(addCopy);
            }

            ContextMenuCommandItem remove = new("_remove", PlatformLocalizationDictionary.Удалить, null, null)
            {
                Image = Prisarix.Platform.Images.Удалить,
                ClickDelegate = Remove
            };
            result.Add(remove);

            return result;
        }

        private void AddCopy(MenuItemClickEventArgs eventArgs)
        {
            // The copy is appended to the same parent, so it appears as a sibling; with no parent
            // nothing is added.
            IItem item = Copy();
            Parent?.Children.Add(item);
        }

        public override IItem Copy()
        {
            // TypeName and AllowAddPipelines are assigned on the result after the base copy; the
            // cached schema table is not copied, so the copy resolves its own.
            NotePatternItem result = base.Copy() as NotePatternItem;
            result.TypeName = TypeName;
            result.AllowAddPipelines = AllowAddPipelines;
            return result;
        }

        /// <summary>
        /// Создание объекта под конкретный тип данных
        /// </summary>
        protected override IItem CreateItem() => base.CreateItem();

        /// <summary>
        /// Признак того, что можно использовать списки строк и строки в этом элементе шаблона
        /// </summary>
        protected bool AllowAddPipelines { get; set; }

        #endregion

        #region Обработики меню

        private void AddStringListClick(MenuItemClickEventArgs eventArgs)
        {
            // A new string-list child is appended with its default state.
            NoteStringListItem child = new();
            Children.Add(child);
        }

        private void AddStringClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringItem child = new();
            Children.Add(child);
        }

        #endregion Обработики меню

        /// <summary>
        /// Заполнение шаблона значениями по умолчанию
        /// </summary>
        public virtual void CreateDefault()
        {
        }

        /// <summary>
        /// Выбор типа области формирования внешнего документа
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = PlatformLocalizationDictionary.Выбернтесь_тип_области_формирования, TypeConverter = typeof(PatternTypeValuesProvider), Category = PlatformLocalizationDictionary.Основные)]
        public string PatternType
        {
            // PatternType is an alias for Category, and GetPatternItemByCategory matches on that
            // value.
            get => Category;
            set => Category = value;
        }

        public bool IsValidForObject(object noteObj)
        {
            // True when the object is an instance of the resolved table type, including derived
            // types.
            return SchemaTable.TableType.IsInstanceOfType(noteObj);
        }

        /// <summary>
        /// Удаление шаблона
        /// </summary>
        private void Remove(MenuItemClickEventArgs eventArgs)
        {
            var parent = Parent;
            // An item with no parent is left as it is.
            parent?.Children.Remove(this);
        }
    }
}
