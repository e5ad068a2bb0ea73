/*
 * Coordinates a reflection pass over assemblies. AddAssemblyReflection registers assembly
 * reflections, and Reflect forwards each assembly to them in registration order. The factory
 * methods pass this reflector on so that created reflections can reach it. Callers must call
 * StartReflection, then Reflect any number of times, then EndReflection; Reflect throws outside
 * that window.
 */
namespace Prisarix.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public sealed class Reflector : IReflector
	{
		public event EventHandler ReflectionStarted;

		public event EventHandler ReflectionFinished;

		private readonly List<IAssemblyReflection> _AssemblyReflections = new List<IAssemblyReflection>();

		public IAssemblyReflection AddAssemblyReflection()
		{
			// CreateAssemblyReflection alone does not register anything; only this method adds to
			// the list that Reflect walks.
			IAssemblyReflection item = CreateAssemblyReflection();
			_AssemblyReflections.Add(item);
			return item;
		}

		public void Reflect(Assembly assembly)
		{
			if (!IsReflectionStarted)
			{
				throw new Exception("\"StartReflection\" must be called befor \"Reflect\"");
			}

			for (int i = 0; i < _AssemblyReflections.Count; i++)
			{
				_AssemblyReflections[i].Reflect(assembly);
			}
		}

		private bool IsReflectionStarted { get; set; }

		public void StartReflection()
		{
			// The event is raised before the flag is set, so a ReflectionStarted handler that
			// calls Reflect gets the exception.
			ReflectionStarted?.Invoke(this, EventArgs.Empty);
			IsReflectionStarted = true;
		}

		public void EndReflection()
		{
			// ReflectionFinished is raised while the flag is still set, so handlers may still call
			// Reflect.
			ReflectionFinished?.Invoke(this, EventArgs.Empty);
			IsReflectionStarted = false;
		}

		public IAssemblyReflection CreateAssemblyReflection()
		{
			return new AssemblyReflection(this);
		}

		public ITypeReflection CreateTypeReflection()
		{
			return new TypeReflection(this);
		}

		public IMethodReflection CreateMethodReflection()
		{
			return new MethodReflection(this);
		}

		public IFieldReflection CreateFieldReflection()
		{
			return new FieldReflection(this);
		}

		public IPropertyReflection CreatePropertyReflection()
		{
			return new PropertyReflection(this);
		}
	}
}
