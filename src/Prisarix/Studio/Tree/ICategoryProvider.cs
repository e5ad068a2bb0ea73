using System;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Объект, относящийся к категории (группе) в дереве или в сетке свойств.
	/// </summary>
	public interface ICategoryProvider
	{
		/// <summary>
		/// Название категории.
		/// </summary>
		string Category { get; set; }

		/// <summary>
		/// Возникает после изменения категории.
		/// </summary>
		event EventHandler CategoryChanged;
	}
}
