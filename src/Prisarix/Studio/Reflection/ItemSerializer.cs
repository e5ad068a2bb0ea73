/*
 * Writes item objects to indented XML and reads them back, using type metadata from
 * SerializableItemTypeCache. The root element is named after the registered type. It holds a
 * Properties element with one element per property and, for composites, a Children element of
 * Child elements tagged with a TypeName attribute. Loading reverses this: the root name picks the
 * type, properties are set by element name, and children are rebuilt. Serializer is the shared
 * instance, and the virtual members are hooks for subclasses.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.Reflection
{
	public class ItemSerializer
	{
		public static ItemSerializer Serializer { get; } = new ItemSerializer();

		public bool Save(string fileName, object item)
		{
			// Returns false without writing when the name or item is missing, or when the name has
			// no directory part (for example "a.xml"). It also returns false when the writer
			// cannot be created.
			if (string.IsNullOrEmpty(fileName) || item == null) return false;
			XmlWriterSettings writerSettings = new XmlWriterSettings { Indent = true };
			string? dirName = Path.GetDirectoryName(fileName);
			if (string.IsNullOrEmpty(dirName)) return false;
			if (!Directory.Exists(dirName)) Directory.CreateDirectory(dirName);
			XmlWriter? writer = XmlWriterWrapper.Create(fileName, writerSettings);
			if (writer == null) return false;
			Save(writer, item);
			writer.Close();
			return true;
		}

		public void Save(XmlWriter writer, object item)
		{
			// The item's runtime type is looked up exactly in the cache, so it must be registered
			// itself, not only a base type.
			SerializableItemType itemType = SerializableItemTypeCache.GetKitItemType(item.GetType());

			string? elementName = itemType.Name;
			writer.WriteStartElement(elementName ?? "");
			{
				SaveStructure(writer, item, itemType);
			}
			writer.WriteEndElement();
		}

		protected virtual void SaveStructure(XmlWriter writer, object item, SerializableItemType itemType)
		{
			// Собственные свойства
			SaveOwnProps(writer, item, itemType);
			// Дочерние элементы
			if (item is IItemComposite itemComposite)
				SaveChildren(writer, itemComposite);
		}

		private void SaveChildren(XmlWriter writer, IItemComposite composite)
		{
			// An empty composite writes no Children element, and loading then leaves its existing
			// children untouched.
			if (composite.Children.Count == 0) return;
			writer.WriteStartElement("Children");
			foreach (IItem childItem in composite.Children)
			{
				// NeedSaveChild lets subclasses drop children; the TypeName attribute is what
				// GetElementType reads first on load.
				if (!NeedSaveChild(childItem)) continue;
				writer.WriteStartElement("Child");
				SerializableItemType itemType = SerializableItemTypeCache.GetKitItemType(childItem.GetType());
				writer.WriteAttributeString("TypeName", itemType.Name);
				SaveStructure(writer, childItem, itemType);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		protected virtual bool NeedSaveChild(IItem item) => true;

		private void SaveOwnProps(XmlWriter writer, object item, SerializableItemType itemType)
		{
			writer.WriteStartElement("Properties");

			for (int i = 0; i < itemType.Properties.Count; i++)
			{
				SaveProperty(item, writer, itemType.Properties[i]);
			}
			writer.WriteEndElement();
		}

		protected virtual void SaveProperty(object item, XmlWriter writer, PropertyInfo prop)
		{
			// A list is written as a wrapper element named after the property. Each non-null entry
			// goes through Save, so it becomes an element named after its registered type, and
			// LoadProperty resolves it by that element name.
			if (typeof(System.Collections.IList).IsAssignableFrom(prop.PropertyType))  // Сохранение списка
			{
				writer.WriteStartElement(prop.Name);
				System.Collections.IList? tc = prop.GetValue(item, null) as System.Collections.IList;
				if (tc != null)
				{
					foreach (object tcItem in tc)
					{
						if (tcItem != null)
							Save(writer, tcItem);
					}
				}
				writer.WriteEndElement();

				return;
			}
			else
			{
				object? value = prop.GetValue(item, null);
				// Scalars whose converted text is empty are omitted, so on load such a property
				// keeps its constructor value.
				if (value != null && !string.IsNullOrEmpty(Converter.ToString(value)))
					writer.WriteElementString(prop.Name, Converter.ToString(value));
			}
		}

		public IItem? Load(string fileName)
		{
			if (!File.Exists(fileName)) return null;

			XmlDocument doc = new();

			// Exceptions from reading or parsing are discarded; a document left without a root
			// element makes the method return null.
			try
			{
				doc.Load(fileName);
			}
			catch { }

			if (doc.DocumentElement == null) return null;

			// The root element's name must match a registered type name, and that type must create
			// an IItem.
			SerializableItemType? itemType = SerializableItemTypeCache.GetKitItemType(doc.DocumentElement.Name);
			if (itemType == null) return null;

			if (Activator.CreateInstance(itemType.Object) is not IItem item) return null;
			
			Load(doc, item);

			return item;
		}

		public void Load(XmlDocument doc, object item)
		{
			var root = doc.DocumentElement;
			LoadStructure(root!, item);
		}

		protected virtual void LoadStructure(XmlElement root, object item)
		{
			// Собственные свойства
			LoadOwnProps(root, item);
			// Дочерние элементы
			if (item is IItemComposite itemComposite)
				LoadChildren(root, itemComposite);
		}

		private void LoadOwnProps(XmlElement root, object item)
		{
			Type type = item.GetType();
			// ReSharper disable once PossibleNullReferenceException
			XmlElement? propsElement = root["Properties"];

			if (propsElement != null)
				foreach (XmlElement propElement in propsElement)
				{
					string name = propElement.Name;
					PropertyInfo? prop = type.GetProperty(name);
					if (prop == null) continue;
					ItemPropertySerializableAttribute[] attributes = ReflectionHelper.GetSerializableAttribute(prop);
					// Only properties with ItemPropertySerializable and a setter are loaded, even
					// list properties whose contents go into the existing list. Unknown element
					// names are skipped.
					if (attributes.Length == 0 || !prop.CanWrite) continue;
					LoadProperty(item, propElement, prop, attributes[0]);
				}
		}

		protected virtual void LoadProperty(object item, XmlElement element, PropertyInfo prop, ItemPropertySerializableAttribute attribute)
		{
			if (typeof(System.Collections.IList).IsAssignableFrom(prop.PropertyType))  // Загрузка списка
			{
				System.Collections.IList? items = prop.GetValue(item, null) as System.Collections.IList;
				// The existing list instance is cleared and refilled; child elements whose type
				// cannot be resolved are skipped.
				if (items == null)
					throw new Exception("IList value can't be null");
				items.Clear();
				foreach (XmlElement childElement in element)
				{
					Type? childType = GetElementType(childElement, useElementName: true);
					if (childType == null)
						continue;
					object childItem = Activator.CreateInstance(childType)!;
					LoadStructure(childElement, childItem);
					items.Add(childItem);
				}
			}
			else
			{
				object value = element.InnerText;
				// The element text is converted to the property type by Converter.
				value = Converter.ToObject(value.ToString() ?? "", prop.PropertyType);
				prop.SetValue(item, value, null);
			}
		}

		protected virtual void LoadChildren(XmlElement root, IItemComposite composite)
		{
			XmlElement? childrenElement = root["Children"];
			// Children are replaced only when a Children element exists.
			if (childrenElement == null) return;
			composite.Children.Clear();
			foreach (XmlElement childElement in childrenElement)
			{
				Type? childType = GetElementType(childElement, false);
				if (childType == null)
					continue;
				IItem? childItem = Activator.CreateInstance(childType) as IItem;
				if (childItem == null) continue;
				// Each child joins the composite before its own contents load, so it is already in
				// the tree while its properties are set.
				composite.Children.Add(childItem);
				LoadStructure(childElement, childItem);
			}
		}

		/// <summary>
		/// Resolution order: a TypeName attribute is looked up as a registered name, with no
		/// fallback if it is unknown. Otherwise a Type attribute is resolved with Type.GetType and
		/// accepted only if registered. Otherwise, only when useElementName is set, the element
		/// name itself is looked up.
		/// </summary>
		private static Type? GetElementType(XmlElement element, bool useElementName = false)
		{
			Type? childType = null;
			// Проверка на TypeName
			XmlAttribute? typeNameAttr = element.Attributes["TypeName"];
			if (typeNameAttr != null)
			{
				SerializableItemType? itemType = SerializableItemTypeCache.GetKitItemType(typeNameAttr.Value);
				if (itemType != null)
					childType = itemType.Object;
			}
			else
			{
				// Сначала проверим есть ли в коллекции атрибут Type
				// Этот атрибут используется для описания типа наследников базового элемента коллекции
				XmlAttribute? xmlAttrib = element.Attributes["Type"];
				if (xmlAttrib != null)
				{
					Type? attrType = Type.GetType(xmlAttrib.Value);
					if (attrType != null && SerializableItemTypeCache.GetKitItemType(attrType) != null)
						childType = attrType;
				}
				else if (useElementName)
				{
					// Не нашли аттрибут, используем имя элемента
					SerializableItemType? itemType = SerializableItemTypeCache.GetKitItemType(element.Name);
					if (itemType != null)
						childType = itemType.Object;
				}
			}
			return childType;
		}
	}
}
