namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Base of the tree items kept in a file. Opening sets the path and reads the file through
	/// <see cref="TryDeserialize"/>; saving writes it through <see cref="Serialize"/>. Derived items
	/// override the reading and writing, and <see cref="SetPath"/> to follow a change of the path.
	/// </summary>
	public class PersistentItem : ItemComposite, IPersistent
	{
		/// <summary>
		/// Full path of the file; empty until the item is created at a path or opened.
		/// </summary>
		public string Path { get; private set; } = string.Empty;

		/// <summary>
		/// The item has been created or opened and not closed since.
		/// </summary>
		public bool IsOpened => _isOpened;

		/// <summary>
		/// Backs <see cref="IsOpened"/>; a derived item that closes without the base's
		/// <see cref="Close"/> clears it itself.
		/// </summary>
		protected bool _isOpened;

		/// <summary>
		/// The item has changes that are not saved.
		/// </summary>
		public bool IsDirty { get; set; }

		/// <summary>
		/// Makes a new, empty item. It is open, and dirty until it is first saved.
		/// </summary>
		public virtual void Create()
		{
			SetOpened();
			IsDirty = true;
		}

		/// <summary>
		/// Makes a new, empty item kept at the given path.
		/// </summary>
		public virtual void Create(string path)
		{
			SetPath(path);
			Create();
		}

		/// <summary>
		/// Sets the path and reads the file. The item is open and clean when reading succeeds;
		/// errors of reading (a missing file, for one) reach the caller.
		/// </summary>
		public virtual void Open(string path)
		{
			SetPath(path);
			if (TryDeserialize())
			{
				SetOpened();
				IsDirty = false;
			}
		}

		/// <summary>
		/// Opens the item with no path given (a null path): an item that can ask the user for its
		/// file does so, and stays closed when the user cancels.
		/// </summary>
		public virtual void Open()
		{
			Open(null);
		}

		/// <summary>
		/// Marks the item as changed, so that it is saved.
		/// </summary>
		public virtual void SetDirty()
		{
			IsDirty = true;
		}

		/// <summary>
		/// Writes the item to its file; afterwards it is clean.
		/// </summary>
		public virtual void Save()
		{
			Serialize();
			IsDirty = false;
		}

		/// <summary>
		/// Writes the item to another file, which becomes its path.
		/// </summary>
		public virtual void SaveAs(string path)
		{
			SetPath(path);
			Save();
		}

		/// <summary>
		/// Closes the item without saving.
		/// </summary>
		public virtual void Close()
		{
			_isOpened = false;
			IsDirty = false;
		}

		/// <summary>
		/// Marks the item as open, as after a successful open.
		/// </summary>
		protected void SetOpened()
		{
			_isOpened = true;
		}

		/// <summary>
		/// Sets the path of the file.
		/// </summary>
		protected virtual void SetPath(string path)
		{
			var newPath = path ?? string.Empty;
			if (Path == newPath)
			{
				return;
			}

			Path = newPath;
			PathChanged?.Invoke(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Возникает, когда меняется путь к файлу элемента.
		/// </summary>
		public event System.EventHandler PathChanged;

		/// <summary>
		/// Writes the item to <see cref="Path"/>. The base item has nothing of its own to write.
		/// </summary>
		protected virtual void Serialize()
		{
		}

		/// <summary>
		/// Reads the item from <see cref="Path"/>; false when the file could not be read.
		/// </summary>
		protected virtual bool TryDeserialize()
		{
			Deserialize();
			return true;
		}

		/// <summary>
		/// Reads the item from <see cref="Path"/>. The base item has nothing of its own to read.
		/// </summary>
		protected virtual void Deserialize()
		{
		}
	}
}
