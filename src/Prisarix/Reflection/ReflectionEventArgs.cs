/*
 * Carries the reflected value and its attribute to ReflectAction handlers, which set Item; the
 * same instance then reaches PostReflectAction.
 */
using System;
using Prisarix.Studio.Tree;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
	public class ReflectionEventArgs<T> : EventArgs
	{
		public ReflectionEventArgs(T reflectionInfo, Attribute Attribute)
		{
			ReflectionInfo = reflectionInfo;
			this.Attribute = Attribute;
		}

		public IItem Item { get; set; }

		public T ReflectionInfo { get; set; }

		public Attribute Attribute { get; set; }

	}
}
