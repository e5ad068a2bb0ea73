using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// Представляет тип элемента (документа), которые отображается в разделах.
	/// </summary>
	public interface IItemType : IObjectProvider<System.Type>
	{        
        /// <summary>
        /// File extensions recognised for this item type, which is why an array is used.
        /// </summary>
        string[] FileExt { get; }

        /// <summary>
        /// Возвращает или задает значение, указывающее, что элемент
        /// загружается в проект сразу после открытия проекта. 
        /// </summary>
        bool IsAutoLoad { get; set; }

        /// <summary>
        /// Возвращает или задает значение, указывающее что данный тип
        /// документа должен отображаться для пользователя 
        /// в диалоге открытия/сохранения файла.
        /// </summary>
        bool User { get; set; }
        
        /// <summary>
        /// Создает новый экземпляр документа.
        /// </summary>
        IItemObject Create();
	}
}
