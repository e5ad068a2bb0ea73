using Prisarix.Reflection;

namespace Prisarix.Kit
{
	/// <summary>
	/// Помощь редакторам свойств: редактор получает объект в обертке грида или дерева, а работать
	/// должен с самим объектом.
	/// </summary>
	public static class EditorHelper
	{
		/// <summary>
		/// Сам объект: из описателя свойств – описываемый объект, из элемента дерева – его объект;
		/// любой другой объект возвращается как есть, null – null.
		/// </summary>
		public static object? GetObject(this object? value)
		{
			switch (value)
			{
				case ObjectTypeDescriptor descriptor:
					return descriptor.ItemObject != null ? GetObject(descriptor.ItemObject) : value;
				case IItemObject itemObject:
					return itemObject.Object ?? value;
				default:
					return value;
			}
		}
	}
}
