/*
 * An abstract tree node for a document pattern that acts as a chapter when it has no table item
 * and as a table otherwise. It holds output layout flags and a sort mask, checks that mask against
 * its own column children, and builds a context menu to copy, paste, add and remove children.
 * Assigning SortMask parses it and recomputes IsPatternValid from the mask and the children.
 * Parsing is skipped while the owning DocPattern is loading, or when the main parent is not a
 * DocPattern, so DoChecking must be called afterwards to validate. Copy keeps a deep clone in a
 * static field shared by every instance, and SchemaTable is found lazily by table item name and
 * then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Text;
using Prisarix.Kit.Doc_Core.PropertyVisible;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.ContextMenu;
using Prisarix.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Kit.Doc_Core;

public abstract class PatternGroupItem : PatternItem, IPatternGroupItem
{
	/// <summary>
	/// A null result means this item is a chapter. IsChapter, the menu choices and the schema
	/// lookup all branch on it.
	/// </summary>
	public abstract IPatternTableItem GetTableItem();

	/// <summary>
	/// Содержимое маски сортировки, в виде списка (ParseMask)
	/// </summary>
	public List<MaskPart> SortMaskParts { get; private set; } = new List<MaskPart>();

	/// <summary>
	/// Only the SortMask setter writes this field, so every assignment goes through ParseSortMask.
	/// </summary>
	private string _sortMask;


	protected PatternGroupItem()
		: base()
	{
		IsCategorized = true;
	}

	[PropertyOrder(2)]
	[Property(Text = Localization.KitLocalizationDictionary.ПустаяСтрокаВНачалеТаблицы_раздела, Category = Localization.KitLocalizationDictionary.ВыводВДокумент)]
	[Studio.Reflection.ItemPropertySerializable]
	public bool HasStartSpaceLine { get; set; }

	[PropertyOrder(3)]
	[Property(Text = Localization.KitLocalizationDictionary.ПустаяСтрокаПослеТаблицы_раздела, Category = Localization.KitLocalizationDictionary.ВыводВДокумент)]
	[Studio.Reflection.ItemPropertySerializable]
	public bool HasEndSpaceLine { get; set; }

	[PropertyOrder(4)]
	[Property(Text = Localization.KitLocalizationDictionary.РазделятьЗаписиПустойСтрокой, Category = Localization.KitLocalizationDictionary.ВыводВДокумент)]
	[Studio.Reflection.ItemPropertySerializable]
	public bool HasSplitLine { get; set; }

	[PropertyOrder(5)]
	[Property(Text = Localization.KitLocalizationDictionary.МаскаСортировки, EditorType = typeof(SelectObjectEditor<SortMaskSelector>), Category = Localization.KitLocalizationDictionary.ВыводВДокумент)]
	[Studio.Reflection.ItemPropertySerializable]
	public string SortMask
	{
		get { return _sortMask; }
		set
		{
			_sortMask = value;
			// During loading this parse returns at once, so SortMaskParts keeps its previous list
			// until DoChecking runs.
			ParseSortMask();
		}
	}

	[PropertyOrder(6)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.PatternGroupItemIsNotChapter))]
	[Property(Text = Localization.KitLocalizationDictionary.КорректныйВвод_, Category = Localization.KitLocalizationDictionary.ВыводВДокумент, ReadOnly = true)]
	public bool IsSortMaskValid { get; set; }

	private void ParseSortMask()
	{
		// IsLoading is also true when MainParent is not a DocPattern, so a group that is not
		// attached to a pattern never parses its mask.
		if (IsLoading)
			return;

		//Проверка
		IsSortMaskValid = true;
		SortMaskParts = MaskPart.ParseMask(SortMask, "<", ">");

		PatternGroupItem groupItem = this;

		// Each value part must name a direct child column by its Text. For example, a value part
		// "Sum" with no child PatternTableColumnItem whose Text is "Sum" marks the mask invalid
		// and ends the scan.
		foreach (var part in SortMaskParts)
			if (part.IsValue && groupItem.GetColumn(part.Part) == null)
			{
				IsSortMaskValid = false;
				break;
			}

		// Because of the && short-circuit, an invalid mask makes IsPatternValid false without
		// reading the children. Otherwise the result uses the children's stored IsPatternValid
		// values, which are not recomputed here.
		SetIsPatternValid();
	}

	/// <summary>
	/// True - элемент является разделом, иначе таблицей
	/// </summary>
	[Property(Text = "IsChapter", Visible = false)]
	public bool IsChapter
	{
		get { return GetTableItem() == null; }
	}

	private bool IsLoading
	{
		get
		{
			if (MainParent is not DocPattern) return true;
			return ((DocPattern)MainParent).IsLoading;
		}
	}

	private void SetIsPatternValid()
	{
		IsPatternValid = IsSortMaskValid && IsChildrenValid();
	}

	/// <summary>
	/// Only direct children that are PatternItem are checked, and other children are ignored. No
	/// children means the result is true.
	/// </summary>
	bool IsChildrenValid()
	{
		foreach (IItem item in Children)
			if (item is PatternItem && !((PatternItem)item).IsPatternValid)
			{
				return false;
			}

		return true;
	}

	/// <summary>
	/// Re-runs the sort-mask parse and validity update. This is how the mask gets checked after a
	/// load, when the setter skipped it.
	/// </summary>
	public override void DoChecking()
	{
		ParseSortMask();
	}

	/// <summary>
	/// The menu is laid out as copy/paste items, column items, then group and table-or-structure
	/// items, base items, and delete last. isReadOnly is only passed on to the base.
	/// </summary>
	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
	{
		List<ContextMenuCommandItem> menuItems = new();

		var miCopy = new ContextMenuCommandItem("_copyStructure", Localization.KitLocalizationDictionary.КопироватьСтруктуру.GetLocalizedString())
		{
			Image = Platform.Images.Copy,
			ClickDelegate = CopyClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miCopy);

		var miCopyToFile = new ContextMenuCommandItem("_copyStructureToFile", Localization.KitLocalizationDictionary.КопироватьСтруктуруВФайл.GetLocalizedString())
		{
			Image = Platform.Images.Copy,
			ClickDelegate = CopyToFileClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miCopyToFile);


		var miPaste = new ContextMenuCommandItem("_pasteStructure", Localization.KitLocalizationDictionary.ВставитьСтруктуру.GetLocalizedString())
		{
			Image = Platform.Images.Folder,
			ClickDelegate = PasteClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miPaste);

		var miPasteFile = new ContextMenuCommandItem("_pasteStructureFromFile", Localization.KitLocalizationDictionary.ВставитьСтруктуруИзФайла.GetLocalizedString())
		{
			Image = Platform.Images.Folder,
			ClickDelegate = PasteFromFileClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miPasteFile);
		menuItems.Add(new ContextMenuSeparator());


		var miAddColumn = new ContextMenuCommandItem("_addField", Localization.KitLocalizationDictionary.ДобавитьПоле.GetLocalizedString())
		{
			Image = Platform.Images.Records,
			ClickDelegate = AddColumnClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miAddColumn);

		var miAddAllColumns = new ContextMenuCommandItem("_addAllFields", Localization.KitLocalizationDictionary.ДобавитьВсеПоля.GetLocalizedString())
		{
			Image = Platform.Images.RecordsSelectAll,
			ClickDelegate = AddAllColumnsClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miAddAllColumns);

		menuItems.Add(new ContextMenuSeparator());

		var miAddGroup = new ContextMenuCommandItem("_addGroup", Localization.KitLocalizationDictionary.ДобавитьРаздел_группу.GetLocalizedString())
		{
			Image = Platform.Images.FolderAdd,
			ClickDelegate = AddGroupClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miAddGroup);

		// Chapters can get a table. Tables get a structure item only when their schema table
		// exists and has a substructure.
		if (GetTableItem() == null)
		{
			var miAddTable = new ContextMenuCommandItem("_addTable", Localization.KitLocalizationDictionary.ДобавитьТаблицу.GetLocalizedString())
			{
				Image = Platform.Images.TheTable,
				ClickDelegate = AddTableClick,
				DisplayStyle = ItemDisplayStyle.Image
			};
			menuItems.Add(miAddTable);
		}
		else if (GetTableItem().SchemaTable != null && GetTableItem().SchemaTable.HasSubstructure)
		{
			var miAddSub = new ContextMenuCommandItem("setStructure", Localization.KitLocalizationDictionary.ЗадатьСтруктуру.GetLocalizedString())
			{
				Image = Platform.Images.Structure,
				ClickDelegate = SetStructureClick,
				DisplayStyle = ItemDisplayStyle.Image
			};
			menuItems.Add(miAddSub);
		}

		menuItems.Add(new ContextMenuSeparator());

		menuItems.AddRange(base.GetMenuItems(isReadOnly));

		menuItems.Add(new ContextMenuSeparator());

		var miRemoveCategory = new ContextMenuCommandItem("_remove", PlatformLocalizationDictionary.DeleteSelectedObject)
		{
			Image = Platform.Images.Delete,
			ClickDelegate = RemoveCategoryClick,
			DisplayStyle = ItemDisplayStyle.Image
		};
		menuItems.Add(miRemoveCategory);

		return menuItems;
	}

	void PasteFromFileClick(MenuItemClickEventArgs eventArgs)
	{
		// Cancelling the dialog does nothing.
		if (!CwPlatform.ResolveNotNull<IFileDialog>().ShowOpenDialog(out var filename, "*.xml | *.xml")) return;

		// Only a PatternGroupItem root is accepted. Just its children are moved into this item,
		// and the loaded root's own properties, such as SortMask, are dropped.
		if (ItemSerializer.Serializer.Load(filename) is not PatternGroupItem load) return;

		foreach (var item in load.Children)
			Children.Add(item);
	}

	void CopyToFileClick(MenuItemClickEventArgs eventArgs)
	{
		if(!CwPlatform.ResolveNotNull<IFileDialog>().ShowSaveDialog(out var filename, "*.xml | *.xml", Text)) return;
		ItemSerializer.Serializer.Save(filename, this);
	}

	/// <summary>
	/// Shared across all PatternGroupItem subclasses, so a copy from one kind of group can be
	/// pasted into another. It holds a snapshot, so later edits to the source do not change what
	/// gets pasted.
	/// </summary>
	private static PatternGroupItem _currentCopy;

	void PasteClick(MenuItemClickEventArgs eventArgs)
	{
		if (_currentCopy == null)
			return;

		// The snapshot is cloned again on each paste, so every paste inserts new item instances
		// and the snapshot can be reused.
		foreach (var item in _currentCopy.CopyGroupItem().Children)
			Children.Add(item);
	}

	void CopyClick(MenuItemClickEventArgs eventArgs)
	{
		_currentCopy = CopyGroupItem();
	}

	/// <summary>
	/// Makes a deep clone by serializing to an XML string and loading it into a fresh instance of
	/// the same runtime type. That type therefore needs a public parameterless constructor.
	/// </summary>
	PatternGroupItem CopyGroupItem()
	{
		var st = new StringBuilder();
		var xw = XmlWriter.Create(st);
		ItemSerializer.Serializer.Save(xw, this);
		// Closing flushes the writer. Without it, the builder may hold incomplete XML when it is
		// read.
		xw.Close();

		string xml = st.ToString();

		XmlDocument xd = new XmlDocument();
		xd.LoadXml(xml);
		var group = Activator.CreateInstance(GetType()) as PatternGroupItem;
		ItemSerializer.Serializer.Load(xd, group);

		return group;
	}

	void SetStructureClick(MenuItemClickEventArgs eventArgs)
	{
		var dpt = GetTableItem();

		// GetSubStructure reads SchemaTable without a null check. The menu only offers this action
		// when SchemaTable is non-null and has a substructure.
		var subPattern = GetSubStructure(dpt);

		if (subPattern == null)
			return;

		var newPattern = new DocPattern();

		newPattern.CreateSubDefault();
		newPattern.SchemaName = subPattern.SchemaName;
		newPattern.Text = subPattern.Text.Localize();

		Children.Add(newPattern);
	}

	DocSubPatternAttribute GetSubStructure(IPatternTableItem tableItem)
	{
		// A single sub-pattern attribute is used without asking. Otherwise the user picks one, and
		// a null result makes the caller stop.
		if (tableItem.SchemaTable.SubPatternAttributes.Count == 1)
			return tableItem.SchemaTable.SubPatternAttributes[0];

		return CwPlatform.ResolveNotNull<IDocCoreUIService>().SelectSubStructure(tableItem.SchemaTable.SubPatternAttributes);
	}

	void AddGroupClick(MenuItemClickEventArgs eventArgs)
	{
		PatternGroupItem group = new PatternDocCategoryItem();
		Children.Add(group);
	}

	void AddTableClick(MenuItemClickEventArgs eventArgs)
	{
		// Assumes MainParent is a DocPattern. A schema with no tables adds nothing.
		var schema = ((DocPattern)MainParent).DocSchema;
		if (schema.SchemaTables.Count == 0)
			return;

		DocSchemaTable docSchemaTable = null;

		if (schema.SchemaTables.Count == 1)
		{
			docSchemaTable = schema.SchemaTables[0];
		}
		else
		{
			// The selection may leave docSchemaTable null, which is handled below.
			CwPlatform.ResolveNotNull<IDocCoreUIService>().SelectTables(out docSchemaTable, schema.SchemaTables);
		}


		if (docSchemaTable == null)
			return;

		// The item type comes from the table attribute. If the created object is not a
		// PatternTableItem, nothing is added.
		PatternTableItem tableItem = Activator.CreateInstance(docSchemaTable.TableAttribute.PatternTableItemType) as PatternTableItem;
		if (tableItem != null)
		{
			tableItem.Text = docSchemaTable.TableAttribute.Text.Localize();
			// Name must equal the schema table name, because LoadDocSchemaTable looks the table up
			// by this Name.
			tableItem.Name = docSchemaTable.Name;
			//add to tree peformer
			Children.Add(tableItem);
		}
	}

	void AddColumnClick(MenuItemClickEventArgs eventArgs)
	{
		var column = new PatternTableColumnItem();
		Children.Add(column);
	}

	void AddAllColumnsClick(MenuItemClickEventArgs eventArgs)
	{
		// Adds one column per PatternDocumentColumnItem among the document's children and skips
		// other children. No duplicate check is done, so a second click adds a second set.
		var pattern = (DocPattern)MainParent;
		foreach (var child in pattern.Document.Children)
		{
			if (child is not PatternDocumentColumnItem patternColumn)
				continue;

			var column = new PatternTableColumnItem();
			Children.Add(column);
			// The chained assignment gives DocumentColumn and Text the same value, so GetColumn
			// and sort-mask validation can find the column by the document column's name.
			column.DocumentColumn = column.Text = patternColumn.Text;
		}
	}

	void RemoveCategoryClick(MenuItemClickEventArgs eventArgs)
	{
		// A root item with no parent cannot remove itself.
		var parent = Parent;
		if (parent == null)
			return;

		parent.Children.Remove(this);
	}

	/// <summary>
	/// Returns the first direct child column whose Text equals part by exact, case-sensitive string
	/// comparison, or null if there is none.
	/// </summary>
	public PatternTableColumnItem GetColumn(string part)
	{
		foreach (IItem item in Children)
		{
			if (item is PatternTableColumnItem column && column.Text == part)
				return column;
		}
		return null;
	}

	public void LoadDocSchemaTable()
	{
		DocPattern pattern = MainParent as DocPattern;
		IPatternTableItem tableItem = GetTableItem();

		// For a chapter the cache is cleared. A missing DocSchema leaves any cached table
		// untouched.
		if (tableItem == null)
		{
			_schemaTable = null;
			return;
		}

		if (pattern.DocSchema == null)
			return;

		IItemComposite table = pattern.DocSchema.GetTable(tableItem.Name);

		_schemaTable = (DocSchemaTable)table;
	}

	DocSchemaTable _schemaTable;//поиск в MainParent.DocSchema
	public DocSchemaTable SchemaTable
	{
		get
		{
			// The cache is refilled only while it is null, so a failed lookup is retried on every
			// read. A cached table stays until LoadDocSchemaTable is called explicitly.
			if (_schemaTable == null)
				LoadDocSchemaTable();

			return _schemaTable;
		}
	}

	public override string Category => Localization.KitLocalizationDictionary.СтруктураСтрок.GetLocalizedString();

	/// <summary>
	/// Merges the results of the child groups' subtrees. The first child that supplies a given Type
	/// key wins, and later entries for that key are dropped. A group with no group children returns
	/// an empty dictionary.
	/// </summary>
	public virtual Dictionary<Type, List<MaskPart>> GetSubGroupFields(string part)
	{
		var result = new Dictionary<Type, List<MaskPart>>();

		foreach (PatternGroupItem child in this.GetChildren<PatternGroupItem>())
		{
			foreach (var pair in child.GetSubGroupFields(part))
			{
				if (!result.ContainsKey(pair.Key))
					result.Add(pair.Key, pair.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// True only if every child group returns true. The loop stops at the first false, and a group
	/// with no child groups returns true.
	/// </summary>
	public virtual bool CheckSubGroupFields(string part)
	{
		foreach (PatternGroupItem child in this.GetChildren<PatternGroupItem>())
		{
			if (!child.CheckSubGroupFields(part))
				return false;
		}
		return true;
	}

	/// <summary>
	/// The base is always false and ignores assignments.
	/// </summary>
	public virtual bool DoCategoryGrouping
	{
		get { return false; }
		set { }
	}
}
