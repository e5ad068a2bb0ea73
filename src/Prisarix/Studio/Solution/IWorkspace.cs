using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Интерфейс задает набор функций для управления списком
    /// загруженных проектов.
    /// </summary>
    public interface IWorkspace : IItemObject, IPersistent
    {
        /// <summary>
        /// Settings that choose between the categorized and the alphabetical property listing.
        /// </summary>
        bool ShowCategorized { get; set; }
        bool ShowAlphabetical { get; set; }

        IProjects Projects { get; }

        IDocuments Documents { get; }

        /// <summary>
        /// Создает новый проект из файла.
        /// </summary>
        /// <param name="path">Имя файла.</param>
        /// <returns>Добавленный прект</returns>
        IProject AddFromFile(string path);

        /// <summary>
		/// Добавляет новый проект указанного типа.
		/// </summary>
		/// <param name="path">Имя файла</param>
        /// <param name="isDefaultDb">Флаг наличия базы данных проекта в папке с проектом</param>
        /// <param name="dbPath">Путь к базе данных проекта</param>
		IProject AddNew(IPrjType type, string path, bool isDefaultDb = true, string dbPath = null);

        void SaveAll();

        void SaveProjectAs(string path);

		/// <summary>
		/// Closes the workspace and discards unsaved changes.
		/// </summary>
		void CloseNoSave();

		/// <summary>
		/// When saveToHistory is true, the path is recorded in the list of recent projects.
		/// </summary>
		void Open(string path, bool saveToHistory);

		/// <summary>
		/// Subscribers return false to reject a project file, through the delegate below.
		/// </summary>
		event ValidateProjectDelegate OnValidateProjectFile;

		/// <summary>
		/// When true, closing cannot be cancelled by the user.
		/// </summary>
		bool CloseCancelDisabled { get; set; }
    }

    /// <summary>
    /// Returns true when the file at path is an acceptable project file.
    /// </summary>
    public delegate bool ValidateProjectDelegate(string path);
}
