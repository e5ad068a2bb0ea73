using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	public interface IDocumentType : IItemType, IItemComposite
	{
        /// <summary>
        /// Возвращает коллекцию типов представлений, доступных для данного
        /// типа документов.
        /// </summary>
        IViewTypes ViewTypes { get; }

        /// <summary>
        /// Возвращает тип представления, которое будет использоваться
        /// при открытии документа по умолчанию.
        /// </summary>
        IViewType DefaultViewType { get; }

        /// <summary>
        /// Folder and file name used by default when a document of this type is created.
        /// </summary>
        string DefaultFolder { get; }

        string FileName { get; }

        System.Enum IconSmall { get; set; }

        ApplicationTypeEnum[] DefaultDocumentApplications { get; }

        /// <summary>
        /// Order used when document types are listed.
        /// </summary>
        int DefaultOrder { get; }
	}
}
