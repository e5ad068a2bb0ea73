using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// Задает интерфейс элемента раздела (Documents, Users и тд.)
	/// </summary>
	public interface IItemObject : IItemComposite, IObjectProvider<object>
	{
        /// <summary>
        /// Create builds the object's contents for its item type.
        /// </summary>
        IItemType ItemType { get; }

        void Create();
	}
}
