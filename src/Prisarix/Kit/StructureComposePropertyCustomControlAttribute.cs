using System;

namespace Prisarix.Kit
{
	/// <summary>
	/// Элемент управления, который показывает свойства объекта этого класса в окне состава
	/// структуры вместо грида свойств. Тип – WPF-элемент с конструктором без параметров,
	/// реализующий <see cref="IStructureComposePropertyCustomControl"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class StructureComposePropertyCustomControlAttribute : Attribute
	{
		public StructureComposePropertyCustomControlAttribute(Type controlType)
		{
			ControlType = controlType;
		}

		/// <summary>
		/// Тип элемента управления
		/// </summary>
		public Type ControlType { get; }
	}
}
