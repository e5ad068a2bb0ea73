using System;

namespace Prisarix.Acad.Quad_commands
{
	/// <summary>
	/// Commands carry a subclass of this attribute to name the menu group they belong to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class QuadMenuGroupAttribute : Platform.Platform.TypeRegistrarAttribute
	{
		protected QuadMenuGroupAttribute()
		{
		}
	}
}
