using System;

namespace Prisarix.Reflection
{
	/// <summary>
	/// Связывает член перечисления картинок с картинкой, встроенной в сборку как ресурс.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ImageResourceAttribute : Attribute
	{
		/// <param name="resourceName">Полное имя ресурса, например "Prisarix.Studio.Model.Add.png".</param>
		public ImageResourceAttribute(string resourceName)
		{
			ResourceName = resourceName;
		}

		/// <summary>
		/// Полное имя встроенного ресурса картинки.
		/// </summary>
		public string ResourceName { get; }
	}
}
