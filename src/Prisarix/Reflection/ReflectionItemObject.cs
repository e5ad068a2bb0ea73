/*
 * Wraps a plain object as an IItemObject. On construction it resolves the item type, unless one is
 * passed in, through ItemTypeBuilder with a getter that reads property values from the wrapped
 * object. It also subscribes to the object's INotifyPropertyChanged through the weak event manager
 * so changes resurface as this item's own property changes. SaveObject swaps in another instance
 * of a compatible type and moves that subscription, while Text, ToString, Equals and GetHashCode
 * follow the wrapped object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Tree;
using Enum = System.Enum;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
	public class ReflectionItemObject : Item, IItemObject, ICwWeakEventListener
	{
		/// <summary>
		/// Passing referenceType reuses a known item type, as ReflectionItemPropertyReference does,
		/// instead of building one from the object's type.
		/// </summary>
		public ReflectionItemObject(object obj, IItemType referenceType = null)
		{
			Object = obj;
			_itemType = referenceType;
			BuildItemObject();
			var propertyChanged = obj as INotifyPropertyChanged;
			if (propertyChanged != null)
			{
				PropertyChangedWeakEventManager.AddListener(propertyChanged, this);
			}
		}

		private void NotifyPropertyOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			InvokePropertyChanged(propertyChangedEventArgs.PropertyName);
		}

		#region private
		private IItemType _itemType;


		private void BuildItemObject()
		{
			if (Object != null)
			{
				if (_itemType == null)
				{
					// The getter reads the Object property when it is called, so after SaveObject
					// it reads the new object.
					_itemType = ItemTypeBuilder.GetItemType(Object.GetType(), propInfo => propInfo.GetValue(Object, null));
				}

				Text = Object.ToString();
			}
		}
		#endregion


		/// <summary>
		/// While an object is wrapped, Text is always its ToString; base.Text is returned only for
		/// a null object.
		/// </summary>
		public override string Text
		{
			get
			{
				if (Object != null)
				{
					return ToString();
				}
				
				return base.Text;
			}
		}

		public object Object { get; private set; }

		IItemType IItemObject.ItemType
		{
			get { return _itemType; }
		}

		/// <summary>
		/// Ignored for a null object or one whose type the item type does not accept; otherwise
		/// replaces the wrapped object.
		/// </summary>
		void IItemObject.SaveObject(object objectToSave)
		{
			if (objectToSave == null)
			{
				return;
			}

			if (!_itemType.IsTypeAssignableFrom(objectToSave.GetType()))
			{
				return;
			}
			
			// The old object's listener is removed before the swap so its later changes no longer
			// reach this item.
			var oldPropertyChanged = Object as INotifyPropertyChanged;
			if (oldPropertyChanged != null)
			{
				PropertyChangedWeakEventManager.RemoveListener(oldPropertyChanged, this);
			}

			Object = objectToSave;
			var newPropertyChanged = objectToSave as INotifyPropertyChanged;
			if (newPropertyChanged != null)
			{
				PropertyChangedWeakEventManager.AddListener(newPropertyChanged, this);
			}

			// Observers are told that text and description changed so they refresh for the new
			// object.
			OnTextChanged();
			OnDescriptionChanged();
		}

		public override string ToString()
		{
			if (Object != null)
			{
				return Object.ToString();
			}
			
			return string.Empty;
		}

		public void StopUpdate()
		{
			
		}

		public void BeginUpdate()
		{
			
		}

		/// <summary>
		/// Two wrappers are equal when they wrap equal objects; GetHashCode gives 0 for a null
		/// object, in line with that.
		/// </summary>
		public override bool Equals(object obj)
		{
			var ri = obj as ReflectionItemObject;
			if (Object == null && ri == null)
			{
				return true;
			}

			if (Object == null || ri == null)
			{
				return false;
			}

			return Object.Equals(ri.Object);
		}

		public override int GetHashCode()
		{
			return Object?.GetHashCode() ?? 0;
		}

		#region ICwWeakEventListener Implementation
		/// <summary>
		/// Only notifications from PropertyChangedWeakEventManager are handled and reported as
		/// such.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedWeakEventManager))
			{
				NotifyPropertyOnPropertyChanged(sender, e as PropertyChangedEventArgs);

				return true;
			}

			return false;
		}
		#endregion


		/// <summary>
		/// An object providing IListControlImageProvider supplies a single image; otherwise the
		/// base images are used.
		/// </summary>
		public override IEnumerable<Enum> Images
		{
			get
			{
				if (Object is IListControlImageProvider imageProvider)
				{
					return new List<Enum>
					{
						imageProvider.Image
					};
				}

				return base.Images;
			}
		}
	}
}
