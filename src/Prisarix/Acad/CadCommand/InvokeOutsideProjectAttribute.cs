using System;

namespace Prisarix.Acad.CadCommand
{
	/// <summary>
	/// Атрибут, указывающий, что команда будет выполняться вне открытого проекта.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class InvokeOutsideProjectAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvokeOutsideProjectAttribute"/> class.
		/// </summary>
		public InvokeOutsideProjectAttribute()
		{ }
	}
}
