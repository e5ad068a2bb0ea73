using System.Collections;
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	/// <summary>
	/// описываемый объект - коллекция (список, массив и т.п.)
	/// </summary>
	public interface ICollectionTypeDescriptor
	{        
        /// <summary>
		/// Саму коллекцию
		/// </summary>
		IList Collection{ get; }

        /// <summary>
        /// Описатель свойств объекта
        /// </summary>
        IItemType ItemType { get; set;}


	}
}
