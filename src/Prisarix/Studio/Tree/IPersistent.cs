namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// An item kept in a file: a workspace, a project, a document or a data source.
	/// </summary>
	public interface IPersistent
	{
		/// <summary>
		/// Full path of the file; empty until the item is created or opened.
		/// </summary>
		string Path { get; }

		/// <summary>
		/// The item has been created or opened and not closed since.
		/// </summary>
		bool IsOpened { get; }

		/// <summary>
		/// The item has changes that are not saved.
		/// </summary>
		bool IsDirty { get; set; }

		/// <summary>
		/// Makes a new, empty item kept at the given path.
		/// </summary>
		void Create(string path);

		/// <summary>
		/// Reads the item from the file.
		/// </summary>
		void Open(string path);

		/// <summary>
		/// Writes the item to its file.
		/// </summary>
		void Save();

		/// <summary>
		/// Writes the item to another file, which becomes its path.
		/// </summary>
		void SaveAs(string path);

		/// <summary>
		/// Closes the item.
		/// </summary>
		void Close();
	
		/// <summary>
		/// Возникает, когда меняется путь к файлу элемента.
		/// </summary>
		event System.EventHandler PathChanged;

		/// <summary>
		/// Marks the item as changed, so that it is saved.
		/// </summary>
		void SetDirty();
	}
}
