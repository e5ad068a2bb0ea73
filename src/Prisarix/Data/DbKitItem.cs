/*
 * Gives each node of a kit tree shared behaviour: context menu entries that copy or remove the
 * node, deep copying through reflection, and XML reading and writing through the nested
 * DbKitItemSerializer. By default, data source, kit and data type are not stored on a node but
 * found by walking up ParentKit until a DbKit answers. Any add, remove, clear or set on a node's
 * children is reported to the kit as a structure change. While loading, reference properties that
 * cannot be resolved are collected in LoadFieldErrors instead of failing the load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Prisarix.Common.Guard;
using Prisarix.Data.Database_kits;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;


namespace Prisarix.Data

{
	public abstract class DbKitItem : ItemComposite, IDataSourceProvider, IDbKitItem
	{
		// Fields
		protected readonly DbKitItemSerializer _serilizer = new DbKitItemSerializer();

		// Methods
		protected DbKitItem()
		{
			this.Children.CollectionChanged += new EventHandler<ItemCollectionChangeEventArgs>(this.ChildrenCollectionChanged);
		}

		protected virtual void AddCopyMenuItem(bool isReadOnly, List<ContextMenuCommandItem> menuItems, object itemText, Enum itemImage)
		{
			// A node without a parent gets no copy entry, since CopyMenuItemClick adds the clone
			// to the parent.
			if (base.Parent == null)
			{
				return;
			}
			if (!isReadOnly)
			{
				ContextMenuCommandItem item = new ContextMenuCommandItem("_copyItem", itemText);
				item.Image = itemImage;
				item.ClickDelegate = new MenuItemClickDelegate(this.CopyMenuItemClick);
				menuItems.Add(item);
			}
		}

		protected void AddRemoveMenuItem(bool isReadOnly, List<ContextMenuCommandItem> items, object menuITemText)
		{
			if (!isReadOnly)
			{
				ContextMenuCommandItem item = new ContextMenuCommandItem("_removeItem", menuITemText);
				item.Image = Prisarix.Platform.Images.Remove;
				item.ClickDelegate = new MenuItemClickDelegate(this.RemoveClick);
				items.Add(item);
			}
		}

		protected virtual void RemoveClick(MenuItemClickEventArgs eventArgs)
		{
			// Without a parent, or when the parent no longer holds this node, the click does
			// nothing.
			if(Parent == null)
				return;
			if (Parent.Children.Contains(this))
				Parent.Children.Remove(this);
		}

		protected void AddCopyMenuItem(bool isReadOnly, List<ContextMenuCommandItem> items, object itemText)
		{
			AddCopyMenuItem(isReadOnly, items, itemText, Prisarix.Platform.Images.Copy);
		}

		protected virtual void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
		{
			Guard.ThrowIf.Argument.IsNull(eventArgs, "eventArgs");
			// Only a DbKitItem parent can receive the clone; adding it appends it to the parent's
			// children and so reports a structure change to the kit.
			DbKitItem parentKit = this.Parent as DbKitItem;
			if (parentKit != null)
			{
				DbKitItem clone = this.CreateCopy();
				if (clone != null)
				{
					parentKit.Children.Add(clone);
					if (eventArgs.TreeControl != null)
					{
						eventArgs.TreeControl.SelectedItem = clone;
					}
				}
			}
		}

		public void CopyStructureTo(DbKitItem destItem)
		{
			Type type = base.GetType();
			// Requires the exact same runtime type; a derived or base type throws.
			if (destItem.GetType() != type)
			{
				throw new Exception("Type mismatch");
			}
			// Clearing first makes the destination's children an exact copy instead of a merge; it
			// also reports a Clear to the kit.
			destItem.Children.Clear();
			PropertyInfo[] properties = type.GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				// Only properties marked with DatabaseSerializableAttribute are copied, and the
				// value is assigned as is, so a reference-type value ends up shared by both items.
				if (ReflectionHelper.GetDatabaseSerializableAttribute(properties[i]).Length != 0)
				{
					object value = properties[i].GetValue(this, null);
					properties[i].SetValue(destItem, value, null);
				}
			}
			foreach (IItem item in this.Children)
			{
				// Each DbKitItem child is copied recursively through CreateCopy; children of other
				// types are left out.
				DbKitItem queryItem = item as DbKitItem;
				if (queryItem != null)
				{
					DbKitItem temp = queryItem.CreateCopy();
					destItem.Children.Add(temp);
				}
			}
		}

		public DbKitItem CreateCopy()
		{
			// Needs a public parameterless constructor on the runtime type, or Activator throws.
			object newInstance = Activator.CreateInstance(base.GetType());
			DbKitItem copyDbKit = newInstance as DbKitItem;
			if (copyDbKit == null)
			{
				return null;
			}
			this.CopyStructureTo(copyDbKit);
			return copyDbKit;
		}

		private void ChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			// A node not yet under a kit reports nothing.
			if (this.Kit == null)
			{
				return;
			}
			// Only these four actions reach the kit; any other action is ignored.
			switch (e.Action)
			{
				case ItemCollectionChangeAction.Add:
					this.Kit.OnStructureChanged();
					break;

				case ItemCollectionChangeAction.Remove:
					this.Kit.OnStructureChanged();
					break;

				case ItemCollectionChangeAction.Clear:
					this.Kit.OnStructureChanged();
					break;

				case ItemCollectionChangeAction.SetItem:
					this.Kit.OnStructureChanged();
					break;
			}
		}

		public void AddLoadFieldError(DbKitFieldError error)
		{
			// The list is created on the first error, so it stays null when a load raises none.
			if (this.LoadFieldErrors == null)
			{
				this.LoadFieldErrors = new List<DbKitFieldError>();
			}
			this.LoadFieldErrors.Add(error);
		}

		protected void SetCategoryChangedValue<T>(ref T valRef, T newValue, bool newValueCanBeNull = false)
		{
			CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this, newValueCanBeNull);
		}

		// Properties
		public virtual bool AllowExpand => true;

		public virtual IDataSource DataSource
		{
			get
			{
				// Throws NullReferenceException when there is no parent kit or the chain returns
				// null; a DbKit ends the chain with its stored value.
				return ParentKit?.DataSource ?? throw new NullReferenceException();
			}
			set
			{
				// Without a parent kit the assigned value is dropped.
				if (ParentKit != null)
				{
					ParentKit.DataSource = value;
				}
			}
		}

		/// <summary>
		/// Same upward lookup as DataSource, but yields false instead of throwing.
		/// </summary>
		public virtual bool IsDataSource => ParentKit?.DataSource != null;

		public List<DbKitFieldError> LoadFieldErrors { get; private set; }

		protected internal virtual bool NeedLoadChildren => true;

		public bool CanMove => true;

		public DbKitItem ParentKit => Parent as DbKitItem;

		/// <summary>
		/// Walks up ParentKit until DbKit returns itself; null if the chain ends before a kit.
		/// </summary>
		public virtual IDbKit Kit => ParentKit?.Kit;

		protected virtual Type GetDataType()
		{
			return ParentKit?.GetDataType();
		}

		// Nested Types
		protected class DbKitItemSerializer : ItemSerializer
		{
			// Methods
			public void Load(XmlElement element, DbKitItem item)
			{
				this.LoadStructure(element, item);
			}

			protected override bool NeedSaveChild(IItem item)
			{
				// Only DbKitItem children are written, so other children are lost on a save and
				// load round trip.
				return item is DbKitItem;
			}

			protected override void LoadProperty(object item, XmlElement element, PropertyInfo propertyInfo, ItemPropertySerializableAttribute attribute)
			{
				DatabaseSerializableAttribute dbAttrib = attribute as DatabaseSerializableAttribute;
				if (dbAttrib == null)
				{
					return;
				}
				DbKitItem kitItem = item as DbKitItem;
				if (kitItem == null)
				{
					return;
				}
				switch (dbAttrib.PropertyType)
				{
					case DbSerializablePropertyType.None:
					case DbSerializablePropertyType.Primitive:
						{
							// Primitive values are read back from the element text and converted
							// to the property's type, the reverse of SaveProperty.
							object value = element.InnerText;
							value = Prisarix.Studio.Utils.Converter.ToObject(value.ToString(), propertyInfo.PropertyType);
							propertyInfo.SetValue(item, value, null);
							return;
						}
					case DbSerializablePropertyType.DbObjectRef:
						{
							// Expects the form SaveProperty writes, such as an element with
							// TableName="T" and Id="5"; a missing attribute leaves the property
							// unset with no error.
							XmlAttribute attribTable = element.Attributes["TableName"];
							if(attribTable == null)
								return;
							string tableName = attribTable.Value;
							XmlAttribute attribId = element.Attributes["Id"];
							if (attribId == null)
								return;
							int id = Prisarix.Studio.Utils.Converter.ToInt(attribId.Value);
							// The table is looked up by name in the data source, and the stored
							// object type must fit the property or an error is recorded instead.
							IDataTypedSource dataTypedSource = kitItem.DataSource?.DataTypedSources[tableName];
							if(dataTypedSource == null)
								return;
							var lookupObjectType = ((IDataType)dataTypedSource.DataType).Type;
							if (!propertyInfo.PropertyType.IsAssignableFrom(lookupObjectType))
							{
								kitItem.AddLoadFieldError(new DbKitDbObjectRefFieldError
								                          	{
																Property = propertyInfo, 
																TableName = tableName, 
																Id = id
                                                        });
								return;
							}
							IDataObject dataObject = dataTypedSource.GetDataObject(id);
							// An id with no matching object is skipped without recording an error.
							if (dataObject == null)
							{
								return;
							}
							// An obsolete reference is recorded as an error even when it resolves,
							// and the property is left unset.
							if (attribute.Obsolete)
							{
								kitItem.AddLoadFieldError(new DbKitDbObjectRefFieldError 
									{
														Property = propertyInfo, 
														TableName = tableName, 
														Id = id
                                               });
								return;
							}
							propertyInfo.SetValue(item, dataObject.Object, null);
							return;
						}
				}
				throw new Exception("DatabaseSerializableAttribute: Unknown  property type.");
			}

			protected override void SaveProperty(object item, XmlWriter writer, PropertyInfo prop)
			{
				DatabaseSerializableAttribute[] attribs = ReflectionHelper.GetDatabaseSerializableAttribute(prop);
				if (attribs.Length == 0)
				{
					return;
				}
				// Only the first DatabaseSerializableAttribute is used; obsolete or NotSerialize
				// properties are never written.
				DatabaseSerializableAttribute dbAttrib = attribs[0];
				if (dbAttrib == null)
				{
					return;
				}
				if (dbAttrib.Obsolete)
				{
					return;
				}
				DbKitItem kitItem = item as DbKitItem;
				if (kitItem == null)
				{
					return;
				}
				if (dbAttrib.NotSerialize)
				{
					return;
				}
				switch (dbAttrib.PropertyType)
				{
					case DbSerializablePropertyType.None:
					case DbSerializablePropertyType.Primitive:
						{
							object value = prop.GetValue(item, null);
							// Null values write no element, so loading leaves the property at
							// whatever the new instance holds.
							if(value == null)
								return;
							string strValue;
							// Point3d goes through Converter.ToString so that Converter.ToObject
							// in LoadProperty can parse it back.
							if(value is Point3d)
								strValue = Prisarix.Studio.Utils.Converter.ToString(value);
							else
								strValue = value.ToString();
							writer.WriteElementString(prop.Name, strValue);
							return;
						}
					case DbSerializablePropertyType.DbObjectRef:
					{
						IDbIdProvider value = prop.GetValue(item, null) as IDbIdProvider;
						if(value == null)
							return;
						// A reference is written only when its runtime type is registered in the
						// data source's DataAssembly; the data type's Name becomes TableName and
						// DbId becomes Id.
						IDataType dataType = kitItem.DataSource?.DataAssembly.DataTypes[value.GetType()];
						if (dataType == null)
							return;
						writer.WriteStartElement(prop.Name);
						writer.WriteAttributeString("TableName", dataType.Name);
						writer.WriteAttributeString("Id", value.DbId.ToString());
						writer.WriteEndElement();
						return;
					}
				}
				throw new Exception("DatabaseSerializableAttribute: Unknown  property type.");
			}

			protected override void LoadChildren(XmlElement root, IItemComposite composite)
			{
				DbKitItem kitItem = composite as DbKitItem;
				// Nodes that override NeedLoadChildren to false keep their current children
				// instead of loading them from the XML.
				if(kitItem != null && !kitItem.NeedLoadChildren) return;
				base.LoadChildren(root, composite);
			}
		}
	}

}
