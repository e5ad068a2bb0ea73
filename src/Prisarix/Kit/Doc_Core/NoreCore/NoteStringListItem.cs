/*
 * Turns an object into a list of strings by evaluating masks whose <...> parts name schema fields.
 * ObjectList selects one list-valued field; that field's element type becomes SubObjectType, and
 * its schema table resolves the fields named in Mask and GroupMask. Each mask setter re-parses its
 * text and refreshes its own validity flag and IsPatternValid, except while loading, when
 * DoChecking has to run the three parses. Process either formats the object itself with Mask, or
 * walks the list, groups the elements by GroupMask, labels each group with Mask and gathers the
 * child pipeline output per group. Groups can optionally be joined into one line each, and the
 * result sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit.Doc_Core.NoreCore
{
	[ItemSerializable]
	public sealed class NoteStringListItem : NotePipelineItem, INoteStringListItem
	{
		private string _objectList = string.Empty;
		public List<MaskPart> ObjectListParts { get; private set; } = new List<MaskPart>();

		private string _mask = string.Empty;
		public List<MaskPart> MaskParts { get; private set; } = new List<MaskPart>();

		private string _groupMask = string.Empty;
		public List<MaskPart> GroupMaskParts { get; private set; } = new List<MaskPart>();

		public NoteStringListItem()
		{
			Text = LocalizationManager.Localize(PlatformLocalizationDictionary.СписокОбъектовУдалить);
			// The flags start true, so a new item with empty masks counts as valid before any
			// parse runs.
			IsMaskValid = true;
			IsObjectListValid = true;
			IsGroupMaskValid = true;
		}

		public override IEnumerable<Enum> Images => new List<Enum>
		{
			Prisarix.Platform.Images.List
		};

		/// <summary>
		/// The masks go through their setters, so the copy rebuilds its own parts and flags from
		/// the text; ObjectList is assigned first because resolving Mask and GroupMask depends on
		/// the sub-object type it yields.
		/// </summary>
		public override IItem Copy()
		{
			var copyItem = base.Copy() as NoteStringListItem;
			copyItem!.ObjectList = ObjectList;
			copyItem.AllowStraightening = AllowStraightening;
			copyItem.Mask = Mask;
			copyItem.GroupMask = GroupMask;
			copyItem.StraighteningSplitter = StraighteningSplitter;
			copyItem.DoListSort = DoListSort;
			return copyItem;
		}

		#region Список объектов

		/// <summary>
		/// Условие для выборки списка объектов
		/// </summary>
		[PropertyOrder(1)]
		[PropertyAttribute(Text = KitLocalizationDictionary.СписокОбъектов, EditorType = typeof(SelectObjectEditor<ObjectListSelector>), Category = KitLocalizationDictionary.СписокОбъектов)]
		[ItemPropertySerializable]
		public string ObjectList
		{
			get => _objectList;
			set
			{
				// Null is stored as an empty string, which Process treats as formatting the object
				// itself.
				_objectList = value ?? string.Empty;
				ParseObjectList();
			}
		}

		/// <summary>
		/// Корректность маски для списка объектов
		/// </summary>
		[PropertyOrder(2)]
		[PropertyAttribute(Text = KitLocalizationDictionary.КорректныйВвод_, Category = KitLocalizationDictionary.СписокОбъектов, ReadOnly = true)]
		public bool IsObjectListValid { get; set; }

		/// <summary>
		/// The object list is valid only when it parses to exactly one part and that part names a
		/// field of SchemaTable. For example '&lt;Items&gt;' with a matching field is valid, while
		/// 'x&lt;Items&gt;' (two parts) or plain text is not. If parsing yields no parts the flag
		/// stays true.
		/// </summary>
		private void ParseObjectList()
		{
			// While IsLoading, the parts and flags are left as they are; DoChecking reruns all
			// three parses.
			if (IsLoading)
			{
				return;
			}

			IsObjectListValid = true;
			ObjectListParts = MaskPart.ParseMask(ObjectList, "<", ">");
			// With several parts the list is already invalid, but the loop still tags every part.
			if (ObjectListParts.Count > 1)
			{
				IsObjectListValid = false;
			}

			foreach (var maskPart in ObjectListParts)
			{
				if (!maskPart.IsValue)
				{
					IsObjectListValid = false;
					continue;
				}

				if (SchemaTable == null)
				{
					IsObjectListValid = false;
					continue;
				}

				var tableField = SchemaTable.GetTableField(maskPart.Part);
				if (tableField == null)
				{
					IsObjectListValid = false;
				}

				// Tag is stored even when null, so SubObjectType and Process see an unresolved
				// field as missing.
				maskPart.Tag = tableField;
			}

			SetIsPatternValid();
		}

		#endregion Список объектов

		#region Маска

		/// <summary>
		/// Маска для вывода значений из полей каждого элемента списка объектов.
		/// </summary>
		[PropertyOrder(1)]
		[PropertyAttribute(Text = KitLocalizationDictionary.Маска, EditorType = typeof(SelectObjectEditor<ListItemMaskSelector>), Category = KitLocalizationDictionary.Маска)]
		[ItemPropertySerializable]
		public string Mask
		{
			get => _mask;
			set
			{
				_mask = value ?? string.Empty;
				ParseFieldMask();
			}
		}

		/// <summary>
		/// Корректность маски для вывода значений из полей каждого элемента списка объектов
		/// </summary>
		[PropertyOrder(2)]
		[PropertyAttribute(Text = KitLocalizationDictionary.КорректныйВвод_, Category = KitLocalizationDictionary.Маска, ReadOnly = true)]
		public bool IsMaskValid { get; set; }

		/// <summary>
		/// Literal text is allowed anywhere in Mask. Only the field parts are checked, against
		/// SubObjectsSchemaTable, so they name fields of list elements, or of the object itself
		/// when there is no sub-object type.
		/// </summary>
		private void ParseFieldMask()
		{
			if (IsLoading)
			{
				return;
			}

			IsMaskValid = true;
			MaskParts = MaskPart.ParseMask(Mask, "<", ">");
			foreach (var maskPart in MaskParts)
			{
				if (!maskPart.IsValue)
				{
					continue;
				}

				if (SubObjectsSchemaTable == null)
				{
					IsMaskValid = false;
					continue;
				}

				var tableField = SubObjectsSchemaTable.GetTableField(maskPart.Part);
				if (tableField == null)
				{
					IsMaskValid = false;
				}

				maskPart.Tag = tableField;
			}

			SetIsPatternValid();
		}

		#endregion Маска

		#region Группировка

		/// <summary>
		/// Маска для группировки значений по полям каждого элемента списка объектов.
		/// </summary>
		[PropertyOrder(1)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.SubObjectIsNotNull))]
		[PropertyAttribute(Text = KitLocalizationDictionary.МаскаГруппировки, EditorType = typeof(SelectObjectEditor<ListItemGroupMaskSelector>), Category = KitLocalizationDictionary.Группировка)]
		[ItemPropertySerializable]
		public string GroupMask
		{
			get => _groupMask;
			set
			{
				_groupMask = value;
				ParseFieldGroupMask();
			}
		}

		/// <summary>
		/// Корректность маски для группировки значений по полям каждого элемента списка объектов
		/// </summary>
		[PropertyOrder(2)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.SubObjectIsNotNull))]
		[PropertyAttribute(Text = KitLocalizationDictionary.КорректныйВвод_, Category = KitLocalizationDictionary.Группировка, ReadOnly = true)]
		public bool IsGroupMaskValid { get; set; }

		/// <summary>
		/// Выпрямлять группу
		/// </summary>
		[PropertyOrder(3)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.SubObjectIsNotNull))]
		[PropertyAttribute(Text = KitLocalizationDictionary.ВыпрямлятьГруппу_, Category = KitLocalizationDictionary.Группировка)]
		[ItemPropertySerializable]
		public bool AllowStraightening { get; set; }

		/// <summary>
		/// Разделитель для выпрямления группы
		/// </summary>
		[PropertyOrder(3)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.NoteStringListItemSubObjectIsNotNullAndAllowStraightening))]
		[PropertyAttribute(Text = KitLocalizationDictionary.Разделитель_, Category = KitLocalizationDictionary.Группировка)]
		[ItemPropertySerializable]
		public string StraighteningSplitter { get; set; }

		/// <summary>
		/// Сортировка
		/// </summary>
		[PropertyOrder(1)]
		[PropertyAttribute(Text = KitLocalizationDictionary.СортировкаАлфавитЦифра, Category = KitLocalizationDictionary.Сортировка)]
		[ItemPropertySerializable]
		public bool DoListSort { get; set; } = false;

		/// <summary>
		/// Falls back to the item's own SchemaTable when ObjectList yields no sub-object type, so
		/// Mask then reads fields of the processed object itself.
		/// </summary>
		public DocSchemaTable SubObjectsSchemaTable
		{
			get
			{
				var subObjectType = SubObjectType;
				return subObjectType == null
					? SchemaTable
					: DocSchema.GetTable(subObjectType);
			}
		}

		/// <summary>
		/// Opens the mask editor on the sub-object table and returns the edited mask. If that table
		/// is not composite it returns GroupMask unchanged without showing anything; the editor is
		/// disposed in both cases.
		/// </summary>
		public string SelectGroupMask()
		{
			using var editor = CwPlatform.ResolveNotNull<IDocPatternMaskEditorFactory>().CreateEditor();
			editor.Mask = GroupMask;
			if (SubObjectsSchemaTable is not IItemComposite iItemComposite)
			{
				return GroupMask;
			}

			editor.SetRoot(iItemComposite);
			editor.ShowEditor();
			return editor.Mask;
		}

		/// <summary>
		/// Unlike Mask, any literal text in GroupMask makes it invalid, so the mask must consist
		/// only of field references.
		/// </summary>
		private void ParseFieldGroupMask()
		{
			if (IsLoading)
			{
				return;
			}

			IsGroupMaskValid = true;
			GroupMaskParts = MaskPart.ParseMask(GroupMask, "<", ">");
			foreach (var maskPart in GroupMaskParts)
			{
				if (!maskPart.IsValue)
				{
					IsGroupMaskValid = false;
					continue;
				}

				// A null SchemaTable fails at this check. Otherwise a null SubObjectsSchemaTable
				// produces a null field below, which also fails.
				if (SchemaTable == null)
				{
					IsGroupMaskValid = false;
					continue;
				}

				var tableField = SubObjectsSchemaTable?.GetTableField(maskPart.Part);
				if (tableField == null)
				{
					IsGroupMaskValid = false;
				}

				maskPart.Tag = tableField;
			}

			SetIsPatternValid();
		}

		#endregion Группировка

		/// <summary>
		/// The pattern is valid only if all three masks are valid.
		/// </summary>
		private void SetIsPatternValid()
		{
			IsPatternValid = IsObjectListValid && IsGroupMaskValid && IsMaskValid;
		}

		/// <summary>
		/// Derived from the declared property type of the single resolved ObjectList field.
		/// List&lt;Foo&gt; yields Foo; otherwise the first NoteChildrenAttribute on the type
		/// supplies ChildrenType. The result is null when ObjectList does not have exactly one
		/// part, when that part has no resolved field, or when neither rule applies.
		/// </summary>
		public Type SubObjectType
		{
			get
			{
				if (ObjectListParts.Count != 1)
				{
					return null;
				}

				if (ObjectListParts[0].Tag is not DocSchemaTableField structListField)
				{
					return null;
				}

				var type = structListField.PropertyInfo.PropertyType;
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					return type.GetGenericArguments()[0];
				}

				var attributes = (NoteChildrenAttribute[])type.GetCustomAttributes(typeof(NoteChildrenAttribute), true);
				return attributes.Length != 0
					? attributes[0].ChildrenType
					: null;
			}
		}

		public override List<string> Process(object obj)
		{
			var result = new List<string>();
			if (string.IsNullOrEmpty(_objectList)) // маска сравнивается с текущим объектом
			{
				// The mask line comes first, followed by the child pipeline output for the same
				// object; an empty mask result adds no line.
				var maskVal = GetMaskVal(obj);
				if (!string.IsNullOrEmpty(maskVal))
				{
					result.Add(maskVal);
				}

				result.AddRange(base.Process(obj));
				SortResultList(result);
				return result;
			}

			// маска сравнивается со списком объектов
			var objectsListField = ObjectListParts[0].Tag as DocSchemaTableField;
			// An unresolved list field, or a field value that is not enumerable, yields an empty
			// list rather than an error.
			if (objectsListField == null)
			{
				return new List<string>();
			}

			if (objectsListField.GetValue(obj) is not IEnumerable objectsList)
			{
				return new List<string>();
			}

			// Each group's lines are appended in the dictionary's enumeration order, and sorting,
			// if enabled, happens only after all groups are added.
			var objectListGroups = ProcessChildren(objectsList);
			foreach (var objectListResult in objectListGroups)
			{
				result.AddRange(objectListResult.Value.GetResult(AllowStraightening, StraighteningSplitter));
			}

			SortResultList(result);
			return result;
		}

		/// <summary>
		/// Sorts in place with StringNumberComparer only when DoListSort is set; otherwise the
		/// produced order is kept.
		/// </summary>
		private void SortResultList(List<string> result)
		{
			if (DoListSort)
			{
				result.Sort(new StringNumberComparer());
			}
		}

		/// <summary>
		/// Groups list elements by their GroupMask key. For example, GroupMask '&lt;Floor&gt;' over
		/// elements with Floor 1, 1 and 2 gives two groups, keyed '1' and '2'. The first element of
		/// a group supplies its label through Mask, and every element adds its child pipeline
		/// output to its group.
		/// </summary>
		private Dictionary<string, ObjectListGroup> ProcessChildren(IEnumerable enumerable)
		{
			var result = new Dictionary<string, ObjectListGroup>();

			// обработка только значений списка объектов
			if (Children.Count == 0)
			{
				// With no child items, every element's ToString goes into a single group with an
				// empty label.
				var objectListGroup = new ObjectListGroup
				{
					GroupValue = string.Empty,
				};
				result.Add(string.Empty, objectListGroup);
				foreach (var obj in enumerable)
				{
					objectListGroup.StrList.Add(obj.ToString());
				}

				return result;
			}

			// маска нацелена на обработку дочерних объектов
			foreach (var obj in enumerable)
			{
				var subListGroupMask = string.Empty;
				foreach (var groupMaskPart in GroupMaskParts)
				{
					if (!groupMaskPart.IsValue)
					{
						subListGroupMask += groupMaskPart.Part;
						continue;
					}

					// Field values are appended as text and null values add nothing, so an empty
					// GroupMask puts all elements under the key ''.
					var groupValue = (groupMaskPart.Tag as DocSchemaTableField)?.GetValue(obj);
					if (groupValue != null)
					{
						subListGroupMask += groupValue;
					}
				}

				// A new group is built for every element but replaced by the existing one when the
				// key is already present.
				var objectListGroup = new ObjectListGroup();
				if (result.TryGetValue(subListGroupMask, out var list))
				{
					objectListGroup = list;
				}
				else
				{
					objectListGroup.GroupValue = GetMaskVal(obj);
					result.Add(subListGroupMask, objectListGroup);
				}

				objectListGroup.StrList.AddRange(base.Process(obj));
			}

			return result;
		}

		/// <summary>
		/// Joins literal parts as written with the text of each field value; unresolved fields and
		/// null values add nothing. For example, 'No. &lt;Num&gt;' with Num = 5 gives 'No. 5'.
		/// </summary>
		private string GetMaskVal(object obj)
		{
			var result = string.Empty;
			foreach (var strMaskPart in MaskParts)
			{
				if (!strMaskPart.IsValue)
				{
					result += strMaskPart.Part;
					continue;
				}

				var value = (strMaskPart.Tag as DocSchemaTableField)?.GetValue(obj);
				if (value != null)
				{
					result += value;
				}
			}

			return result;
		}

		public override void DoChecking()
		{
			// ObjectList must be parsed first, because SubObjectType and SubObjectsSchemaTable,
			// which the other two parses use, come from its tagged part.
			ParseObjectList();
			ParseFieldGroupMask();
			ParseFieldMask();
		}

		#region Nested Class: ObjectListGroup

		private sealed class ObjectListGroup
		{
			public string GroupValue { get; set; }

			/// <summary>
			/// With straightening, the group becomes one line: the label followed by the items
			/// joined by the splitter. For example, label 'A: ' with items x and y and splitter ',
			/// ' gives 'A: x, y'. Without it, the label (if any) becomes its own line ahead of the
			/// items.
			/// </summary>
			public List<string> GetResult(bool allowStraightening, string straighteningSplitter)
			{
				var result = new List<string>();

				if (allowStraightening)
				{
					var value = string.Empty;
					foreach (var strVal in StrList)
					{
						// A splitter is inserted only after something non-empty has accumulated,
						// so leading empty items produce no leading splitter; a null splitter
						// joins with nothing.
						if (!string.IsNullOrEmpty(value))
						{
							value += straighteningSplitter;
						}

						value += strVal;
					}

					if (!string.IsNullOrEmpty(GroupValue))
					{
						value = GroupValue + value;
					}

					result.Add(value);
				}
				else
				{
					if (!string.IsNullOrEmpty(GroupValue))
					{
						result.Add(GroupValue);
					}

					result.AddRange(StrList);
				}

				return result;
			}

			public List<string> StrList { get; } = new();
		}

		#endregion
	}
}
