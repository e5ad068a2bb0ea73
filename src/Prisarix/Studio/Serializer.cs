/*
 * Writes an object of type T to XML and reads it back by reflection, using only public properties
 * that carry the attribute named in SerializeAttributeType. Each member goes through a dispatcher
 * that tries collection, then dictionary, then complex object, then primitive. WriteMember does
 * this on the write path and ReadMember on the read path, so the two stay symmetric. Elements are
 * named after properties. Null values are left out on write, and on read a missing element keeps
 * whatever the parameterless constructor set. Save and Load adapt this to settings lists and
 * switch the attribute to PropertyAttribute, which stays in effect for later calls on the same
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Prisarix.Studio.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Platform.Wrapper;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Studio
{
	public sealed class Serializer<T> : ISettingsSerializer where T : class
	{
		/// <summary>
		/// Changing this attribute changes which properties both the write path and the read path
		/// see.
		/// </summary>
		public Type SerializeAttributeType { get; set; } = typeof(SerializeAttribute);

		public void Serialize(string path, T o)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// Indents the output; the using block closes the file even if writing throws.
			using (XmlWriter writer = XmlWriterWrapper.Create(path, settings))
			{
				Serialize(writer, o);
			}
		}

		public void Serialize(XmlWriter xmlWriter, T o)
		{
			// A null writer or a null object yields no output at all, not even the XML
			// declaration.
			if (xmlWriter == null || o == null) return;

			xmlWriter.WriteStartDocument();

			// The root element takes the simple name of T, so a class Options produces an Options
			// element; Deserialize never checks this name.
			WriteComplexValue(xmlWriter, o, typeof(T).Name);

			xmlWriter.WriteEndDocument(); 		
		}

		public void WriteComplexValue(
			XmlWriter writer, object value, string elementName,
			Dictionary<string, string> additionalAttributes = null)
		{
			writer.WriteStartElement(elementName);

			if (additionalAttributes != null && additionalAttributes.Count > 0)
			{
				foreach (KeyValuePair<string, string> p in additionalAttributes)
				{
					writer.WriteAttributeString(p.Key, p.Value);
				}
			}

			// Properties come from the runtime type of value, so a derived instance also writes
			// marked properties that T itself lacks.
			Type type = value.GetType();
			PropertyInfo[] properties = type.GetProperties();

			foreach (PropertyInfo info in properties)
			{
				if (IsSerializable(info))
				{
					object subValue = info.GetValue(value, null);

					// Because nulls are skipped, a null property comes back as whatever its
					// constructor assigns.
					if (subValue != null)
					{
						WriteMember(writer, info, subValue, info.PropertyType);
					}
				}
			}

			writer.WriteEndElement();
		}

		private void WriteMember(XmlWriter writer, MemberInfo memberInfo, object value, Type memberType)
		{
			// Only a member typed exactly as T is rejected; this stops a root that contains its
			// own type from recursing without end.
			if (memberType == typeof(T))
			{
				throw new Exception(
					"Circle reference in " +
					memberInfo.DeclaringType.Name + "."
					+ memberInfo.Name);
			}
            
            // Interface-typed members are never written, so they are never read back either.
            if (memberType.IsInterface) return;

			// Arrays and lists implement IList, so they take this branch. The check comes before
			// IsComplex, which would otherwise treat a list class as an object with properties.
			if (IsCollection(memberType))
			{
				WriteCollectionValue(writer, value, memberType, memberInfo.Name);
				return;
			}

			if (IsDictionary(memberType))
			{
				WriteDictionaryValue(writer, value as IDictionary, memberType, memberInfo.Name);
				return;
			}

			if (IsComplex(memberType))
			{
				WriteComplexValue(writer, value, memberInfo.Name);
				return;
			}

			WritePrimitiveValue(writer, value, memberInfo.Name);
		}

		private void WriteValue(XmlWriter writer, object value, Type valueType, string elementName)
		{
			if (IsComplex(valueType))
			{
				WriteComplexValue(writer, value, elementName);
			}
			else
			{
				WritePrimitiveValue(writer, value, elementName);
			}
		}

		private void WriteDictionaryValue(
			XmlWriter writer, IDictionary dictionary, Type memberType,
			string elementName)
		{
			writer.WriteStartElement(elementName);

			// Example: a Dictionary<string,int> property Map holding "a"→1 writes
			// <Map><DictionaryEntry><Key>a</Key><Value>1</Value></DictionaryEntry></Map>; a null
			// value leaves out the Value element.
			foreach (DictionaryEntry entry in dictionary)
			{
				object entryKey = entry.Key;
				Type entryKeyType = entryKey.GetType();

				object entryValue = entry.Value;
				Type entryValueType = entryValue?.GetType();

				writer.WriteStartElement(entry.GetType().Name);

				WriteValue(writer, entryKey, entryKeyType, "Key");

				if (entryValue != null)
					WriteValue(writer, entryValue, entryValueType, "Value");

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		private void WriteCollectionValue(
			XmlWriter writer, object value, Type memberType, string elementName)
		{
			writer.WriteStartElement(elementName);

			IList array = value as IList;

			Type elementType = GetElementType(memberType);

			for (int i = 0; i < array.Count; i++)
			{
				if (array[i] == null) continue;

				// When the declared type gives no element type, each item's runtime type decides
				// both how it is written and its element name. Example: a List<int> Sizes holding
				// 1 and 2 writes <Sizes><Int32>1</Int32><Int32>2</Int32></Sizes>. Null items are
				// dropped, so the list read back is shorter.
				Type itemType = elementType ?? array[i].GetType();

				WriteValue(writer, array[i], itemType, itemType.Name);
			}

			writer.WriteEndElement();
		}

		private void WritePrimitiveValue(
			XmlWriter writer, object value, string elementName,
			Dictionary<string, string> additionalAttributes = null)
		{
			writer.WriteStartElement(elementName);

			if (additionalAttributes != null && additionalAttributes.Count > 0)
			{
				foreach (KeyValuePair<string, string> p in additionalAttributes)
				{
					writer.WriteAttributeString(p.Key, p.Value);
				}
			}

			// Numbers are written with the invariant culture, as Converter reads them back under
			// any culture.
			writer.WriteValue(Prisarix.Studio.Utils.Converter.ToString(value));

			writer.WriteEndElement();
		}

		public T Deserialize(string path)
		{
			// A missing file yields null rather than an exception.
			if (!File.Exists(path)) return null;
			using (XmlReader reader = XmlReader.Create(path))
			{
				return Deserialize(reader);
			}
		}

		public T Deserialize(XmlReader xmlReader)
		{
			if (xmlReader == null) return null;

			XmlElement root = null;

			// Malformed XML or a read error yields null instead of propagating.
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(xmlReader);
				root = document.DocumentElement;
			}
			catch (Exception)
			{
				return null;
			}

			return ReadComplexValue(root, typeof(T)) as T;
		}

		public object ReadComplexValue(XmlElement root, Type valueType)
		{
			// valueType needs a public parameterless constructor, or Activator throws.
			object obj = Activator.CreateInstance(valueType);

			ThrowIf.Variable.IsNull(obj, nameof(obj));

			// Child elements are matched to properties by name. Unknown names and unmarked
			// properties are passed over, so extra elements in the file are tolerated.
			foreach (XmlElement element in root)
			{
				PropertyInfo info = valueType.GetProperty(element.Name);

				if (info == null || !IsSerializable(info)) continue;

				// A failure reading one member is swallowed. That property keeps its constructed
				// value while the others still load.
				try
				{
					object memberValue = ReadMember(element, info, info.PropertyType);

					if (memberValue != null)
					{
						info.SetValue(obj, memberValue, null);
					}
				}
				catch (Exception)
				{
				}
			}

			return obj;
		}

		private object ReadMember(XmlElement element, MemberInfo memberInfo, Type memberType)
		{
			if (IsCollection(memberType))
			{
				return ReadCollectionValue(element, memberType);
			}

			if (IsDictionary(memberType))
			{
				return ReadDictionaryValue(element, memberType);
			}

			if (IsComplex(memberType))
			{
				return ReadComplexValue(element, memberType);
			}

			return ReadPrimitiveValue(element, memberType);
		}

		private object ReadDictionaryValue(XmlElement element, Type memberType)
		{
			ConstructorInfo constructorInfo = memberType.GetConstructor(new Type[] { });
			if (constructorInfo == null)
				throw new Exception($"{memberType} dost'n have constructor with out parameters");

			IDictionary dictionary = constructorInfo.Invoke(new object[] { }) as IDictionary;

			if (dictionary == null)
				throw new Exception($"Cant create instance of {memberType}");

			// Key and value types come from the generic arguments of the created dictionary, so it
			// must be a generic type whose first two arguments are key and value.
			Type keyType = dictionary.GetType().GetGenericArguments()[(0)];
			Type valueType = dictionary.GetType().GetGenericArguments()[(1)];

			// Entry element names are not checked. Each child is read for a Key and an optional
			// Value; a missing Value adds a null value.
			foreach (XmlElement itemNode in element)
			{
				DictionaryEntry entry = new DictionaryEntry();

				XmlElement entryKeyNode = itemNode["Key"];

				if (entryKeyNode != null)
					entry.Key = ReadValue(entryKeyNode, keyType);
				

				XmlElement entryValueNode = itemNode["Value"];

				if (entryValueNode != null)
					entry.Value = ReadValue(entryValueNode, valueType);

				dictionary.Add(entry.Key, entry.Value);
			}

			return dictionary;
		}

		private object ReadValue(XmlElement element, Type elementType)
		{
			return IsComplex(elementType) ? ReadComplexValue(element, elementType) : ReadPrimitiveValue(element, elementType);
		}

		private object ReadCollectionValue(XmlElement element, Type memberType)
		{
			ArrayList array = new ArrayList();

			Type elementType = GetElementType(memberType);

			// Items are read in document order with the declared element type; their element names
			// are ignored here.
			foreach (XmlElement itemNode in element)
			{
				object arrayItem = ReadValue(itemNode, elementType);
				if (arrayItem != null)
				{
					array.Add(arrayItem);
				}
			}

			// Arrays are built directly with the element type. Other list types are created empty
			// through their parameterless constructor and then filled.
			if (memberType.IsArray) return array.ToArray(elementType);

			ConstructorInfo constructorInfo = memberType.GetConstructor(new Type[] { });
			if (constructorInfo == null)
				throw new Exception($"{memberType} dost'n have constructor with out parameters");

			IList list = (constructorInfo.Invoke(new object[] { })) as IList;

			
			if (list == null)
				throw new Exception($"Cant create instance of {memberType}");

			foreach (object item in array)
			{
				list.Add(item);
			}

			return list;
		}

		private object ReadPrimitiveValue(XmlElement element, Type valueType)
		{
			object nodeValue = element.InnerText;

			// Enums are parsed first with Enum.Parse, then passed on in string form like every
			// other value.
			if (valueType.IsEnum)
				nodeValue = Enum.Parse(valueType, nodeValue.ToString());
            
			return Prisarix.Studio.Utils.Converter.ToObject(nodeValue.ToString(), valueType);
		}

		/// <summary>
		/// Returns the element type of an array, the first type argument of a generic list type, or
		/// null.
		/// </summary>
		private Type GetElementType(Type curPropType)
		{
			if (curPropType != null && curPropType.IsArray && curPropType.HasElementType)
			{
				return curPropType.GetElementType();
			}

			if (curPropType.IsGenericType && typeof(IList).IsAssignableFrom(curPropType.GetGenericTypeDefinition()))
			{
				return curPropType.GetGenericArguments()[0];
			}

			return null;
		}

		private bool IsCollection(Type type)
		{
			return typeof(IList).IsAssignableFrom(type);
		}

		private bool IsDictionary(Type type)
		{
			return typeof(IDictionary).IsAssignableFrom(type);
		}

		/// <summary>
		/// Strings, enums and primitives are written as text. Every other class and every
		/// non-primitive struct is treated as an object whose marked properties become child
		/// elements.
		/// </summary>
		private bool IsComplex(Type type)
		{
			if (type == typeof(string)) return false;

			if (type.IsEnum) return false;

			if (type.IsClass) return true;

			if (type.IsPrimitive) return false;

			return true;
		}

		/// <summary>
		/// A marked property without a setter throws instead of being skipped, so the exception
		/// surfaces on the first save or load.
		/// </summary>
		private bool IsSerializable(MemberInfo memberInfo)
		{
			object[] memberAttributes = memberInfo.GetCustomAttributes(SerializeAttributeType, true);

			if (memberAttributes.Length > 0)
			{
				FieldInfo finfo = memberInfo as FieldInfo;

				if (finfo != null && finfo.IsLiteral)
					throw new Exception("Field \"" + finfo.Name + "\" is read only");

				PropertyInfo pinfo = memberInfo as PropertyInfo;

				if (pinfo != null && !pinfo.CanWrite)
					throw new Exception("Property \"" + pinfo.Name + "\" is read only");

				return true;
			}

			return false;
		}

		public void Save(
			string path, List<ISettingItem> settings,
			Type recordType)
		{
			// Only the first item of settings is written, as the root object; an empty list writes
			// nothing.
			if (settings.Count == 0) return;

			SerializeAttributeType = typeof(PropertyAttribute);
			Serialize(path, settings[0] as T);
		}                

		public void Load(
			List<ISettingItem> settings, string path,
			Type recordType)
		{
			try
			{
				// A missing file is created from the current settings, so the next load finds it.
				if (!File.Exists(path))
				{
					Save(path, settings, recordType);
					return;
				}

				// The list is replaced only after a successful read; otherwise it stays as it is.
				SerializeAttributeType = typeof(PropertyAttribute);
				ISettingItem loaded = Deserialize(path) as ISettingItem;
				if (loaded == null) return;

				settings.Clear();
				settings.Add(loaded);
			}
			catch (Exception)
			{
			}

		}

	}

}
