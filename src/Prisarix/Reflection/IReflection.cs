/*
 * Generic reflection step over values of T. It reflects one value into an item, exposes its
 * reflector and a settable attribute type, and raises ReflectAction and PostReflectAction events.
 */
using System;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	public interface IReflection<T>
	{
		IReflector Reflector{get;}
		event EventHandler<ReflectionEventArgs<T>> ReflectAction;
		event EventHandler<ReflectionEventArgs<T>> PostReflectAction;
		Type AttributeType{ get; set;}
		IItem Reflect(T value);
	}
}
