/*
 * Generic base that turns a reflected member or type into an IItem. Reflect reads the first
 * attribute of AttributeType and returns null when AttributeType is set but the attribute is
 * absent. It then raises ReflectAction so a handler can place an item in the event arguments,
 * fills that item from an ItemAttribute, and finally raises PostReflectAction with the same
 * arguments. Subclasses supply GetName and GetAssembly.
 */
using System;
using System.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
	internal abstract class Reflection<T> : IReflection<T> where T : ICustomAttributeProvider
	{
		public abstract string GetName(T value);

		public abstract Assembly GetAssembly(T value);

		protected Reflection(Reflector reflector)
		{
			Reflector = reflector;
		}

		public Reflector Reflector { get; }

		IReflector IReflection<T>.Reflector => Reflector;

		public Type AttributeType { get; set; }
        
		/// <summary>
		/// Null when AttributeType is unset; inherit is false, so only attributes declared on the
		/// member itself are found.
		/// </summary>
		public Attribute GetAttribute(T value)
		{
			if (AttributeType == null)
			{
				return null;
			}

			var attrs = value.GetCustomAttributes(AttributeType, false);
			if (attrs.Length != 0)
			{
				return attrs[0] as Attribute;
			}

			return null;
		}

		private void BuildItem(IItem item, ItemAttribute attr, T value)
		{
            if (item == null)
            {
				return;
			}

			if (attr == null)
			{
				return;
			}


			// Name falls back to GetName and Text then falls back to Name; for example a member
			// Width with neither set ends with Name and Text both Width.
			item.Name = attr.Name;
			if (string.IsNullOrEmpty(item.Name))
			{
				item.Name = GetName(value);
			}

			// Category, tab, description and text are passed through LocalizationManager before
			// being stored.
			item.Category = LocalizationManager.Localize(attr.Category);
			item.Tab = LocalizationManager.Localize(attr.Tab);
			item.CadPlatform = attr.CadPlatform;
			item.Application = attr.Application;
			item.IsVisible = attr.Visible;
			item.ExceptApplication = attr.ExceptApplication;
			item.Description = LocalizationManager.Localize(attr.Description);
			item.Text = LocalizationManager.Localize(attr.Text);
			if (string.IsNullOrEmpty(item.Text))
			{
				item.Text = item.Name;
			}

			// Items that can hold the reflected value receive it here.
			if (item is IObjectProvider<T> r)
			{
				r.Object = value;
			}
		}

		public event EventHandler<ReflectionEventArgs<T>> ReflectAction;
		protected virtual void OnReflectAction(ReflectionEventArgs<T> reflectionEventArgs)
		{
			ReflectAction?.Invoke(this, reflectionEventArgs);
		}

		public event EventHandler<ReflectionEventArgs<T>> PostReflectAction;
		protected virtual void OnPostReflectAction(ReflectionEventArgs<T> reflectionEventArgs)
		{
			PostReflectAction?.Invoke(this, reflectionEventArgs);
		}

		/// <summary>
		/// With AttributeType unset, reflection still proceeds with a null attribute, and BuildItem
		/// then leaves the item untouched.
		/// </summary>
		public virtual IItem Reflect(T value)
		{
			var attr = GetAttribute(value);
			if (AttributeType != null && attr == null)
            {
				return null;
            }

			var reflectionArgs = new ReflectionEventArgs<T>(value, attr);
			OnReflectAction(reflectionArgs);

			// The item comes only from ReflectAction handlers; with no handler setting it, it is
			// null.
			var item = reflectionArgs.Item;
			
			// An attribute that is not an ItemAttribute reaches BuildItem as null, so the item is
			// returned unfilled.
			BuildItem(item, attr as ItemAttribute, value);

			OnPostReflectAction(reflectionArgs);

            return item;
        }
    }
}
