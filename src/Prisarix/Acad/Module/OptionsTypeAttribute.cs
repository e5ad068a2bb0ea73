/*
 * Attribute that records an options type; null is rejected at construction, so OptionsType is
 * never null.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.Acad.Module;

public sealed class OptionsTypeAttribute :
	Attribute
{
	public OptionsTypeAttribute(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type, nameof(type));
		OptionsType = type;
	}

	public Type OptionsType { get; }
}
