/*
 * Turns a Type into an item by first creating it through the base Reflect. Then each registered
 * property, field and method reflection, in registration order, is run over the members matched by
 * its own binding flags. Every non-null result becomes a child when the item is a composite. The
 * Add methods create member reflections through the shared Reflector and register them, so
 * registration order decides the order of the children. Finally the item's converter and editor
 * are replaced with TypeDescriptor's defaults.
 */
namespace Prisarix.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using Kit.Editors;
	using Studio.Tree;

	internal sealed class TypeReflection : Reflection<Type>, ITypeReflection
    {
		private readonly List<IPropertyReflection> _propertyReflections =  new List<IPropertyReflection>();

		private readonly List<IFieldReflection> _fieldReflections = new List<IFieldReflection>();
		
		private readonly List<IMethodReflection> _methodReflections = new List<IMethodReflection>();

		public TypeReflection(Reflector reflector) : base(reflector)
		{
   
		}
	
		public override string GetName(Type value)
		{
			return value.Name;
		}

		public override Assembly GetAssembly(Type value)
		{
			return value.Assembly;
		}

		public Type[] SupportInterfaces { get; set; }
		
		public IPropertyReflection AddPropertyReflection()
		{
			IPropertyReflection item = Reflector.CreatePropertyReflection();
			_propertyReflections.Add(item);
			return item;
		}
		
		public IFieldReflection AddFieldReflection()
		{
			IFieldReflection item = Reflector.CreateFieldReflection();
			_fieldReflections.Add(item);
			return item;
		}

		public IMethodReflection AddMethodReflection()
		{
			IMethodReflection item = Reflector.CreateMethodReflection();
			_methodReflections.Add(item);
			return item;
		}

      
		public override IItem Reflect(Type value)
		{   
			var item = base.Reflect(value);
			// If the item is not a composite, the member reflections still run, but their results
			// are discarded.
			var itemComposite = item as IItemComposite;
			
			foreach (IPropertyReflection reflection in _propertyReflections)
			{
				// Two registered reflections with overlapping binding flags both reflect the same
				// member, which can add it twice.
				foreach (PropertyInfo info in value.GetProperties(reflection.Binding))
				{
					var refl = reflection.Reflect(info);
					if (itemComposite != null && refl != null)
					{
						itemComposite.Children.Add(refl);
					}
				}
			}

			foreach (IFieldReflection reflection in _fieldReflections)
			{
				foreach (FieldInfo info in value.GetFields(reflection.Binding))
				{
					var refl = reflection.Reflect(info);
					if (itemComposite != null && refl != null)
					{
						itemComposite.Children.Add(refl);
					}
				}
			}

			foreach (IMethodReflection reflection in _methodReflections)
			{
				foreach (MethodInfo info in value.GetMethods(reflection.Binding))
				{
					var refl = reflection.Reflect(info);
					if (itemComposite != null && refl != null)
					{
						itemComposite.Children.Add(refl);
					}
				}
			}
			
			// This uses TypeDescriptor.GetConverter directly, so the substitutions made by
			// ReflectionUtils.GetConvertor do not apply here.
			if (item is ItemType reflectionItemType)
			{
				reflectionItemType.TypeConverter = TypeDescriptor.GetConverter(value);
				reflectionItemType.Editor = TypeDescriptor.GetEditor(value, DefaultEditor.DefaultEditorBaseType);
			}

			return item;
		}
    }
}
