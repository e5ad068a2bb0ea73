/*
 * Immutable pair of an enum image value and its tooltip, both set once in the constructor.
 */
using System;
using Enum = System.Enum;

namespace Prisarix.Reflection
{
	public sealed class PropertyImageInfo
	{
		public readonly Enum Image;

		public readonly string ToolTip;

		public PropertyImageInfo(Enum image, string tooltip)
		{
			Image = image;
			ToolTip = tooltip;
		}
	}
}
