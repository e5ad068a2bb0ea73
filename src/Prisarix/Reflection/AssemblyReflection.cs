namespace Prisarix.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using Studio.Tree;

	/// <summary>
	/// Reflects an assembly: the item of the assembly, then the types of the assembly through each
	/// type reflection added, as its children. A type reflection with supported interfaces takes
	/// only the types that implement one of them.
	/// </summary>
	internal sealed class AssemblyReflection : Reflection<Assembly>, IAssemblyReflection
	{
		private readonly List<ITypeReflection> _typeReflections = new List<ITypeReflection>();

		public AssemblyReflection(Reflector reflector) : base(reflector)
		{
		}

		public override string GetName(Assembly value)
		{
			return value.GetName().Name;
		}

		public override Assembly GetAssembly(Assembly value)
		{
			return value;
		}

		public ITypeReflection AddTypeReflection()
		{
			ITypeReflection item = Reflector.CreateTypeReflection();
			_typeReflections.Add(item);
			return item;
		}

		/// <summary>
		/// Types are reflected even when no handler made an item for the assembly; their items are
		/// then dropped, as <see cref="TypeReflection"/> does with members.
		/// </summary>
		public override IItem Reflect(Assembly value)
		{
			var item = base.Reflect(value);
			var itemComposite = item as IItemComposite;
			var types = GetLoadableTypes(value);

			foreach (ITypeReflection reflection in _typeReflections)
			{
				foreach (Type type in types)
				{
					if (!IsSupported(reflection, type))
					{
						continue;
					}

					IItem refl;
					try
					{
						refl = reflection.Reflect(type);
					}
					catch (TypeLoadException)
					{
						// A type that this process cannot set up (e.g. a WPF window over the run-time stand-ins, which
						// have no members) holds no data to reflect, as the types GetLoadableTypes leaves out.
						continue;
					}

					if (itemComposite != null && refl != null)
					{
						itemComposite.Children.Add(refl);
					}
				}
			}

			return item;
		}

		private static bool IsSupported(ITypeReflection reflection, Type type)
		{
			var interfaces = reflection.SupportInterfaces;
			return interfaces == null || interfaces.Length == 0 || interfaces.Any(supported => supported.IsAssignableFrom(type));
		}

		/// <summary>
		/// The types of the assembly; when some cannot be loaded, the ones that can.
		/// </summary>
		private static Type[] GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException exception)
			{
				return exception.Types.Where(type => type != null).ToArray();
			}
		}
	}
}
