/*
 * Binds a data model (an IDataAssembly whose data types become DataTypedSource children) to a SQL
 * database file through an in-memory DataSet that holds an information table, one table per data
 * type and link tables for list fields. Opening a path picks the database type from its extension,
 * and Deserialize opens the connection and reads the information row. LoadTables then compares a
 * SHA-256 hash of the DataSet schema with the stored hash; on a mismatch it backs up the file and
 * alters the SQL schema, fills parent tables before their children and runs the registered
 * converters. The single information row holds the name, description, category, flags, branch
 * version and applied converters, and each setter writes it back through one shared adapter. The
 * many UserSelect overloads all end in a modal DataBaseWindow that returns one chosen data object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Prisarix.Data.DataBaseMager;
using Prisarix.Data.DataModel;
using Prisarix.Data.DbConnection;
using Prisarix.Data.DbSourceFile;
using Prisarix.Data.Forms.WPF;
using Prisarix.Data.Localization;
using Prisarix.Database.SqlBase;
using static Prisarix.OS;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data
{
	#region Источник данных

	/// <summary>
	/// Источник данных
	/// </summary>
	[DebuggerDisplay("DataSource Path='{Path}'")]
	internal sealed class DataSource : PersistentItem, IDataSource
	{
		#region Поля

		/// <summary>
		/// Событие срабатывает перед закрытием данных
		/// </summary>
		public static event EventHandler DataSourceUnloaded;

		/// <summary>
		/// Model whose data types define the typed sources; both Initialize passes enumerate its
		/// DataTypes.
		/// </summary>
		private readonly IDataAssembly _dataAssembly;
		/// <summary>
		/// Platform services resolved once in the constructor: the dialog stack owns the file and
		/// select dialogs, the message box reports errors, and the callback service tracks the
		/// select window while it is shown.
		/// </summary>
		private readonly IDialogStack _dialogStack;
		private readonly IMessageBox _messageBox;
		private readonly IWindowCommandsCallbackService _windowCommandsCallbackService;

		/// <summary>
		/// The one connection behind every SQL command, adapter and catalog query in this class;
		/// DeserializeSql opens it, ReopenConnection revives it and CloseConnection closes it.
		/// </summary>
		public readonly IDataSourceConnection DbConnection = SqlTemporaryConnectionFactory.CreateConnection();

		/// <summary>
		/// Set to true after Open and cleared by SaveAs when the new path differs from the current
		/// one.
		/// </summary>
		private bool _saved;
		/// <summary>
		/// Names of tables created in the database during the current load. FillTable retries a
		/// failed fill only for these names, and Deserialize empties the list before each load.
		/// </summary>
		private readonly List<string> _createdTables = new();
		/// <summary>
		/// Backing field of the lazily built CeCatalog property; once built, it is kept for the
		/// life of the object.
		/// </summary>
		private CeCatalog _ceCatalog;

		/// <summary>
		/// Tables filled in dependency order by LoadRelations; LoadTables reads it to skip
		/// refilling those tables.
		/// </summary>
		private List<DataTable> loadedTables;

		/// <summary>
		/// Информация об источнике данных
		/// </summary>
		private DbDataAdapter _informationTableAdapter;

		/// <summary>
		/// Имя поля в sql-таблице, которое содержит в себе сведения о коде продукта. Для совместимости со старыми версиями.
		/// </summary>
		public const string ProductCodeField = "CwPCode";

		public const string InImportField = "InImport";

		/// <summary>
		/// Словарь таблиц для отложенного сохранения
		/// </summary>
		public Dictionary<DataTable, DbDataAdapter> TableForDelayedUpdate { get; }
			= new Dictionary<DataTable, DbDataAdapter>();

		/// <summary>
		/// int - количество обращений к IsUpdatable.get
		/// позволяет не сохранять информацию в бд при каждом выходе из get, но только после последнего
		/// </summary>
		private int _updateStarted;

		/// <summary>
		/// Массив хранящий информацию по каждой таблице (для каждой таблицы конвертятся
		/// только те поля, для которых поступил конвертер по имени)
		/// </summary>
		private readonly Dictionary<DataTable, List<DataColumn>> _enumForConvertColumnsDictionary
			= new();

		/// <summary>
		/// Names of the information table and its columns. They are also written into SQL select
		/// text, so renaming one changes which stored column is read.
		/// </summary>
		private const string InformationTableName = "DSInformation";
		private const string BranchVersionColumnName = "BranchVersion";
		private const string AppliedConvertersColumnName = "AppliedConverters";
		private const string ModelHashColumnName = "ModelHash";
		private const string CategoryColumnName = "Category";
		private const string IsEnableEditMultypleObjectsColumnName = "IsEnableEditMultypleObjects";
		private const string HideEmptyTablesColumnName = "HideEmptyTables";
		private const string MlDescriptionColumnName = "MLDescription";
		private const string DescriptionColumnName = "Description";
		private const string NameColumnName = "Name";

		/// <summary>
		/// Cached information table, refetched when its DataSet is no longer the current DataSet.
		/// </summary>
		private DataTable _informationTable;

		/// <summary>
		/// Set of applied converter names, parsed from the AppliedConverters JSON on the first
		/// IsConverterApplied call; null until then.
		/// </summary>
		private HashSet<string> _appliedConverters;
		/// <summary>
		/// Title given to the select windows; SetDatabaseFormTitle and SetDefaultDatabaseFormTitle
		/// replace it.
		/// </summary>
		private string _dataBaseFromTitle = LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.БазаДанныхОборудования);
		/// <summary>
		/// Weak-filter check box state of the select window, keyed by the first requested type;
		/// each window stores its state when it closes and the next window for that type reuses it.
		/// </summary>
		private readonly Dictionary<Type, bool> _filterState = new();

		#endregion

		#region Конструкторы

		/// <summary>
		/// Requires a non-null model, resolves the platform services and builds the DataSet
		/// structure without touching any file.
		/// </summary>
		public DataSource(IDataAssembly dataAssembly)
		{
			Guard.ThrowIf.Argument.IsNull(dataAssembly, "dataAssembly");
			_dataAssembly = dataAssembly;
			_dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
			_messageBox = CwPlatform.ResolveNotNull<IMessageBox>();
			_windowCommandsCallbackService = CwPlatform.ResolveNotNull<IWindowCommandsCallbackService>();

			// Subscribed before Initialize so that each DataTypedSource added there also puts its
			// DataTable into DataSet through DataTypedSourcesCollectionChanged.
			Children.CollectionChanged += DataTypedSourcesCollectionChanged;
			DataSet = new DataSet();
			if (_dataAssembly == null)
			{
				return;
			}

			// Initialize creates the information table, the typed sources and the relation columns
			// and link tables; sorting and categorising are switched on after that.
			Initialize();
			IsCategorized = true;
			IsSorted = true;
		}

		#endregion

		#region IDataSource Members

		/// <summary>
		/// <see cref="IDataSource.DataSet"/>
		/// </summary>
		public DataSet DataSet { get; private set; }

		#endregion

		#region Хэш схемы данных

		/// <summary>
		/// Создаёт XmlSchema модели и формирует из неё строку 
		/// </summary>
		private void WriteModelSchema(XmlWriter writer)
		{
			// The schema covers every table and relation in DataSet, the information and link
			// tables included.
			DataSet.WriteXmlSchema(writer);
		}

		/// <summary>
		/// Вычисляет hash значение схемы данных. 
		/// </summary>
		private string GetModelHash()
		{
			// The hash is built from the XML schema of the whole DataSet, so an added data type,
			// column, relation or list field changes it and makes CheckDataBase rework the
			// database.
			var stringWriter = new StringBuilder();
			var writer = XmlWriter.Create(stringWriter);
			WriteModelSchema(writer);
			// Flush pushes the buffered XML into the StringBuilder before it is read as text.
			writer.Flush();

			return ComputeSha256Hash(stringWriter.ToString());
		}

		/// <summary>
		/// Вычисляет hash значение строки 
		/// </summary>
		private static string ComputeSha256Hash(string input)
		{
			// Create a new instance of the SHA256Managed object.
			var sha256Hash = new SHA256Managed();

			// Convert the input string to a byte array and compute the hash.
			byte[] data = sha256Hash.ComputeHash(Encoding.ASCII.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			var sBuilder = new StringBuilder(data.Length * 2);

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			foreach (var t in data)
			{
				// X2 writes each byte as two uppercase hex digits, for example 10 as "0A", so a
				// 32-byte SHA-256 digest becomes a 64-character string.
				sBuilder.Append(t.ToString("X2", CultureInfo.InvariantCulture));
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>
		/// Проверяет совместимость модели данных и таблиц базы данных
		/// </summary>
		private bool ChechModelHash()
		{
			// Compares the current schema hash with the hash stored in the file; true means the
			// database structure can be used as it is.
			string hashValueDataSource = GetModelHash(); //Получаем hash текущей схемы данных

			//Проверяем существует ли в базе данных информация о схеме и соответсвует ли она схеме данных
			return CompatibleWithModel(hashValueDataSource);
		}

		/// <summary>
		/// Проверяет совместимость hash схемы данных с таблицами базы данных
		/// </summary>
		private bool CompatibleWithModel(string modelHash)
		{
			//Проверяем наличия таблицы с информацией о хэше схемы данных
			if (!ContainsSqlTable(InformationTableName))
			{
				// With no information table in the file there is no stored hash, so the database
				// counts as incompatible and gets a full check.
				return false;
			}

			//Проверяем наличия колонок с информацией о хэше и на колонка с именем
			foreach (DataColumn dataColumn in InformationTable.Columns)
			{
				// Each column of the in-memory information table must exist in SQL, because
				// FillInformationTable selects all of them; if one is missing, the stored hash
				// cannot be read and the database counts as outdated.
				if (!ContainsSqlColumn(dataColumn.ColumnName, InformationTableName))
				{
					return false;
				}
			}

			//Пробуем загрузить информацию о совместимости
			try
			{
				// Reloads the stored row into DataSet so that ModelHash below returns the value
				// from the file. Any failure to read counts as incompatible.
				FillInformationTable();
			}
			catch (Exception)
			{
				return false;
			}

			// теперь проверяем - совпадает ли hash схемы данных, полученный==записанному ранее
			return ModelHash == modelHash;
		} // CompatibleWithModel
		
		#endregion

		#region Работа с графическим контентом (картинками)

		/// <summary>
		/// Возвращает имя графического файла
		/// </summary>
		/// <param name="path">Свойство имя объекта типа ImageSource, в котором хранится путь к графическому файлу (обычно, путь указывается относительно базы данных)</param>
		internal string GetImgName(string path)
		{
			// Looks for the file first in a folder next to the database that is named after the
			// database file without its extension, then at path as given. Example: database
			// C:\db\eq.sdf and path img\a.png give C:\db\eq\img\a.png. It returns only the file
			// name, and an empty string for empty input, a missing file or any exception.
			if (!string.IsNullOrEmpty(path))
			{
				try
				{

					string dbImgs = System.IO.Path.GetDirectoryName(Path);
					string dbImgName = System.IO.Path.GetFileNameWithoutExtension(Path);
					string fullname = PathCombiner.Combine(dbImgs, dbImgName);
					string file = PathCombiner.Combine(fullname, path);

					if (!System.IO.File.Exists(file))
						file = path;
					if (System.IO.File.Exists(file))
						return System.IO.Path.GetFileName(file);
				}
				catch
				{
				}
			}
			return string.Empty;
		} // GetImgName

		/// <summary>
		/// Uses the same two-step lookup as GetImgName and returns the first frame, or null for
		/// empty input, a missing file, an unlisted extension (for example ".tif" or ".ico") or any
		/// exception.
		/// </summary>
		internal System.Windows.Media.ImageSource GetImg(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{

				try
				{
					string dbImgs = System.IO.Path.GetDirectoryName(Path);
					string dbImgName = System.IO.Path.GetFileNameWithoutExtension(Path);
					string fullname = PathCombiner.Combine(dbImgs, dbImgName);
					string file = PathCombiner.Combine(fullname, path);

					if (!System.IO.File.Exists(file))
						file = path;
					if (System.IO.File.Exists(file))
					{
						// The stream is handed to the decoder. With DelayCreation and
						// BitmapCacheOption.None, the image is read from this stream only when the
						// frame is used.
						var img = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
						// The extension is lowercased, so ".PNG" and ".png" pick the same decoder.
						var fileExtension = System.IO.Path.GetExtension(file).ToLower();
						System.Windows.Media.Imaging.BitmapDecoder decoder = null;
						switch (fileExtension)
						{
							case ".bmp":
								decoder = new System.Windows.Media.Imaging.BmpBitmapDecoder(img,
									System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
								break;
							case ".gif":
								decoder = new System.Windows.Media.Imaging.GifBitmapDecoder(img,
									System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
								break;
							case ".jpg":
							case ".jpeg":
								decoder = new System.Windows.Media.Imaging.JpegBitmapDecoder(img,
									System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
								break;
							case ".png":
								decoder = new System.Windows.Media.Imaging.PngBitmapDecoder(img,
									System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
								break;
							case ".tiff":
								decoder = new System.Windows.Media.Imaging.TiffBitmapDecoder(img,
									System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
								break;
						}
						// Multi-frame files such as animated GIFs or multi-page TIFFs yield only
						// their first frame.
						return decoder == null ? null : decoder.Frames[0];
					}
				}
				catch
				{
				}
			}
			return null;
		} // GetImg

		#endregion

		#region ITreeItem Members

		/// <summary>
		/// <see cref="TreeItem.Images"/> 
		/// </summary>
		public override IEnumerable<Enum> Images
		{
			get
			{
				return new List<Enum> { Prisarix.Platform.Images.CategoryXmlBD };
			}
		}

		/// <summary>
		/// <see cref="TreeItem.CreateItemCollection"/> 
		/// </summary>
		protected override IItemCollection<IItem> CreateItemCollection()
		{
			// The DataTypedSources property casts Children to this collection type, so the tree
			// children are the typed sources.
			return new DataTypedSourceCollection(this);
		}

		#endregion

		#region Построение sql-таблиц и DataSet

		/// <summary>
		/// Обработка изменения списка таблиц в DataSet
		/// </summary>
		private void Tables_CollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// Keeps the child list in step when a table is removed from DataSet directly. The
			// owning typed source is removed, which raises DataTypedSourcesCollectionChanged; that
			// handler finds the table already gone by name and does not remove it again.
			Guard.ThrowIf.Variable.IsNull(e, "e");
			var dataTable = e.Element as DataTable;
			switch (e.Action)
			{
				case CollectionChangeAction.Remove:
					{
						foreach (DataTypedSource dataTypedSource in DataTypedSources)
						{
							if (dataTypedSource.DataTable == dataTable)
							{
								DataTypedSources.Remove(dataTypedSource);
								// Returns right after the removal, so the loop does not go on over
								// a collection that has just changed.
								return;
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Обработка изменения списка данных источников 
		/// </summary>
		private void DataTypedSourcesCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			Guard.ThrowIf.Variable.IsNull(e, "e");

			// The element is cast without a check, and only the insert, add and remove cases
			// dereference it.
			var typedSource = e.Element as DataTypedSource;

			switch (e.Action)
			{
				case ItemCollectionChangeAction.InsertBeforePrevKey:
					{
						// An insert before a key can bring a source whose table is already in
						// DataSet, and adding a DataTable to the same DataSet twice throws, so
						// that case is skipped.
						if (DataSet.Tables.Cast<DataTable>().Any(dataTable => dataTable == typedSource.DataTable))
						{
							break;
						}

						DataSet.Tables.Add(typedSource.DataTable);
						break;
					}
				case ItemCollectionChangeAction.Add:
					{
						// A plain add assumes the table is not in DataSet yet.
						DataSet.Tables.Add(typedSource.DataTable);
						break;
					}
				case ItemCollectionChangeAction.Remove:
					{
						// Checked by name, so a table already removed through
						// Tables_CollectionChanged is left alone.
						if (DataSet.Tables.Contains(typedSource.DataTable.TableName))
						{
							DataSet.Tables.Remove(typedSource.DataTable);
						}
						break;
					}
				case ItemCollectionChangeAction.Cleared:
					{
						// Clears every table in DataSet, the information and link tables included;
						// InformationTable then throws until CreateInformationTableIfNotExist runs
						// again.
						DataSet.Tables.Clear();
						break;
					}
			}
		} // DataTypedSourcesCollectionChanged

		/// <summary>
		/// Инициалзация объекта
		/// </summary>
		private void Initialize()
		{
			// A model without a name gives an empty DataSetName, which is part of the schema and
			// therefore of the model hash.
			DataSet.DataSetName = _dataAssembly.Name ?? string.Empty;

			// Создание таблицы с информацией об источнике данных.
			CreateInformationTableIfNotExist();

			// Runs from the constructor and again from DeserializeSql. The existence checks in
			// CreateInformationTableIfNotExist, InitializeDataTypedSources and AddRelations keep a
			// second run from adding duplicate tables or columns.
			DataSet.Tables.CollectionChanged += Tables_CollectionChanged;
			InitializeDataTypedSources();
		}

		private void InitializeDataTypedSources()
		{
			// Only data types that have no typed source yet get one, so a second call adds just
			// the types that are new in the model.
			var typedSources = _dataAssembly.DataTypes.Cast<DataType>()
				.Where(dataType => !IsExistDataType(dataType))
				.Select(dataType => new DataTypedSource(dataType))
				.ToList();

			// Sorted by ordinal comparison of Text before they are added, so "Alpha" precedes
			// "Beta" and "B" precedes "a". GetDataTypedSource(Type) later returns the first match
			// in this order.
			typedSources.InsertionSort((ts1, ts2)
				=> string.CompareOrdinal(ts1.Text, ts2.Text));

			foreach (DataTypedSource dataTypedSource in typedSources)
			{
				DataTypedSources.Add(dataTypedSource);
			}

			// Relations are built only after all sources exist, because AddRelations looks up the
			// typed source of each related type.
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				//Создаём столбцы для связей
				AddRelations(dataTypedSource);
			}
		}


		/// <summary>
		/// Создаёт таблицу с информацией об источнике данных
		/// </summary>
		private void CreateInformationTableIfNotExist()
		{
			// The id column is an int that starts at 1 and steps by 1, and it is the primary key,
			// so filling from the file merges rows by id instead of appending them.
			if (!DataSet.Tables.Contains(InformationTableName))
			{
				DataSet.Tables.Add(InformationTableName);
				DataColumn idColumn = InformationTable.Columns.Add("id");
				idColumn.DataType = typeof(int);
				idColumn.AutoIncrement = true;
				idColumn.AutoIncrementSeed = 1;
				idColumn.AutoIncrementStep = 1;
				idColumn.Unique = true;
				InformationTable.PrimaryKey = new[] { idColumn };
			}
			// Each column is added only when missing, so later runs and tables already filled from
			// the file keep their columns and values.
			if (!InformationTable.Columns.Contains(NameColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(NameColumnName, typeof(string)));
			}
			if (!InformationTable.Columns.Contains(DescriptionColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(DescriptionColumnName, typeof(string)));
			}
			if (!InformationTable.Columns.Contains(MlDescriptionColumnName))
			{
				// A MaxLength of -1 means unlimited, which CheckColumns treats as needing an ntext
				// column in SQL.
				var column = new DataColumn(MlDescriptionColumnName, typeof(string)) { MaxLength = -1 };
				InformationTable.Columns.Add(column);
			}
			if (!InformationTable.Columns.Contains(HideEmptyTablesColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(HideEmptyTablesColumnName, typeof(bool)));
				// A row made by NewRow gets false here, although the HideEmptyTable getter returns
				// true when no row or value exists.
				InformationTable.Columns[HideEmptyTablesColumnName].DefaultValue = false;
			}
			if (!InformationTable.Columns.Contains(IsEnableEditMultypleObjectsColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(IsEnableEditMultypleObjectsColumnName, typeof(bool)));
				InformationTable.Columns[IsEnableEditMultypleObjectsColumnName].DefaultValue = false;
			}
			if (!InformationTable.Columns.Contains(CategoryColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(CategoryColumnName, typeof(string)));
			}
			if (!InformationTable.Columns.Contains(ModelHashColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(ModelHashColumnName, typeof(string)));
			}
			if (!InformationTable.Columns.Contains(BranchVersionColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(BranchVersionColumnName, typeof(int)));
			}
			if (!InformationTable.Columns.Contains(AppliedConvertersColumnName))
			{
				InformationTable.Columns.Add(new DataColumn(AppliedConvertersColumnName, typeof(string)));
				// New rows start with the JSON of a default-constructed DbGraphicConverterInfo
				// instead of DBNull, so IsConverterApplied always has text to parse for them.
				InformationTable.Columns[AppliedConvertersColumnName]
					.DefaultValue = JsonConverter.ObjectToString(new DbGraphicConverterInfo());
			}
		}

		/// <summary>
		/// Создаёт столбцы для связанных типов
		/// </summary>
		private void AddRelations(DataTypedSource typedSource)
		{
			// For each parent field, this type's table gets a column named after the field and
			// typed like the related table's id. If the related type has no typed source, the
			// column keeps the default DataColumn type, string.
			foreach (DataFieldParent dataFieldParent in typedSource.DataType.DataFieldsParent)
			{
				if (!typedSource.DataTable.Columns.Contains(dataFieldParent.Name))
				{
					var dataColumn = new DataColumn(dataFieldParent.Name);
					typedSource.DataTable.Columns.Add(dataColumn);
					var relationTypedSource = GetDataTypedSource(dataFieldParent.RelationType) as DataTypedSource;
					if (relationTypedSource != null)
					{
						DataColumn idParentColumn = relationTypedSource.DataTable.Columns["id"];
						dataColumn.DataType = idParentColumn.DataType;
					}
				}
			}
			// For each child field, the related type's table gets the column named by
			// RelationField, typed like this table's id. The field is skipped when the related
			// source is missing or the column already exists.
			foreach (DataFieldChild dataField in typedSource.DataType.DataFieldsChildren)
			{
				Guard.ThrowIf.Variable.IsNull(dataField, "dataField");
				var relationTypedSource = GetDataTypedSource(dataField.RelationType) as DataTypedSource;
				if (relationTypedSource == null ||
					relationTypedSource.DataTable.Columns.Contains(dataField.RelationField))
				{
					continue;
				}

				var relationColumn = new DataColumn(dataField.RelationField);
				relationTypedSource.DataTable.Columns.Add(relationColumn);
				DataColumn idChildColumn = typedSource.DataTable.Columns["id"];
				relationColumn.DataType = idChildColumn.DataType;
			}

			// Each non-virtual list field gets a link table of (id, key1, key2) rows that joins
			// owner rows to element rows.
			foreach (DataFieldList dataField in typedSource.DataType.DataFieldsList)
			{
				Guard.ThrowIf.Variable.IsNull(dataField, "dataField");
				//Создаем таблицу связей для данного типа
				if (dataField.IsVirtualList)
				{
					//Данные коллекции хранятся в виде объекта в записи родителя в колонке одноименной со свойством коллеции
					//Таблица создваться не должна
					continue;
				}

				// Named by GetTableListName, for example "Pump_Parts_Part", and created only once
				// even though several passes may reach it.
				string tableListName = GetTableListName(dataField);
				if (!DataSet.Tables.Contains(tableListName))
				{
					var listDataTable = new DataTable(tableListName);

					// The table joins DataSet before its keys are wired, because a DataRelation
					// needs both tables in the same DataSet.
					DataSet.Tables.Add(listDataTable);

					// No DataType is set, but setting AutoIncrement on a non-integer column
					// changes its type to Int32, so the id becomes an int.
					var id = new DataColumn("id");
					id.AutoIncrement = true;
					id.AutoIncrementSeed = 1;
					id.AutoIncrementStep = 1;
					id.Unique = true;
					listDataTable.Columns.Add(id);
					listDataTable.PrimaryKey = new[] { id };

					//idKey1Соотв - id связанной таблицы
					DataColumn idKey1Соотв = typedSource.DataTable.Columns["id"];
					//Создаем столбец в таблице связей для хранения ссылки на данные родителя
					var key1 = new DataColumn("key1");
					listDataTable.Columns.Add(key1);
					key1.DataType = idKey1Соотв.DataType;
					//Создаём отношения с каскадным удалением
					DataRelation relation1 = DataSet.Relations.Add(idKey1Соотв, key1);
					relation1.RelationName = string.Format("{0}{1}_{2}{3}",
						idKey1Соотв.Table.TableName, key1.Table.TableName, key1.ColumnName, "Relation");
					relation1.ChildKeyConstraint.DeleteRule = Rule.Cascade;

					//idKey2Соотв - id таблицы данных
					DataColumn idKey2Соотв = ((DataTypedSource)GetDataTypedSource(dataField.RelationType)).DataTable.Columns["id"];
					//Создаем столбец в таблице связей для хранения ссылки на данные ребёнка
					var key2 = new DataColumn("key2");
					listDataTable.Columns.Add(key2);
					key2.DataType = idKey1Соотв.DataType;
					//Создаём отношения с обнулением при удалении
					DataRelation relation2 = DataSet.Relations.Add(idKey2Соотв, key2);
					relation2.RelationName = string.Format("{0}{1}_{2}{3}",
						idKey2Соотв.Table.TableName, key2.Table.TableName, key2.ColumnName, "Relation");
					relation2.ChildKeyConstraint.DeleteRule = Rule.SetNull;

					// Ordered lists get an int "index" column that defaults to 0 to keep the
					// element order.
					if (dataField.IsOrdered)
					{
						//Добавляем порядковый индекс для тех коллекций, для которых это необходимо
						var orderColumn = new DataColumn("index")
						{
							DataType = typeof(int),
							DefaultValue = 0
						};
						listDataTable.Columns.Add(orderColumn);
					}
				}
			}
		} // AddRelations


		/// <summary>
		/// Получает таблицу с информацией о данных коллекции, объявленной как <paramref name="dataFieldList"/> 
		/// </summary>
		public DataTable GetCollectionTable(DataFieldList dataFieldList)
		{
			// Returns null when the table does not exist, for example for a virtual list, because
			// the DataTableCollection name indexer returns null for unknown names.
			string tableListName = GetTableListName(dataFieldList);
			return DataSet.Tables[tableListName];
		}

		/// <summary>
		/// Вычисляет имя о связанной таблицы
		/// </summary>
		private static string GetTableListName(DataFieldList dataFieldList)
		{
			// Owner type name, field name and element type name joined by underscores, for example
			// type Pump, field Parts and element Part give "Pump_Parts_Part".
			return dataFieldList.DataType.Name + "_" + dataFieldList.Name + "_" + dataFieldList.RelationType.Name;
		} // GetTableListName

		/// <summary>
		/// Проверяет наличие типизированных данных
		/// </summary>
		private bool IsExistDataType(DataType dataType)
		{
			// Matches on the DataType instance, not its name.
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (dataTypedSource.DataType == dataType)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// <see cref="IDataSource.GetDataTypedSource(IDataType)"/>
		/// </summary>
		public IDataTypedSource GetDataTypedSource(IDataType type)
		{
			// Linear search over the children that returns the first source whose DataType is the
			// given instance, or null.
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (dataTypedSource.DataType == type)
				{
					return dataTypedSource;
				}
			}
			return null;
		} // GetDataTypedSource

		#endregion

		#region Свойства

		/// <summary>
		/// Hash модели данных, соответствующих текущей базе данных
		/// </summary>
		public string ModelHash
		{
			get
			{
				// Reads the first row only; an empty string stands for no row or a DBNull value,
				// and it never equals a real hash.
				DataTable informationTable = InformationTable;
				if (informationTable.Rows.Count < 1)
				{
					return string.Empty;
				}

				DataRow infomationRow = informationTable.Rows[0];
				if (infomationRow[ModelHashColumnName] == DBNull.Value)
				{
					return string.Empty;
				}

				return (string)infomationRow[ModelHashColumnName];
			}
			set
			{
				// Creates the single row on demand; InformationTableAcceptChanges then writes it
				// to SQL when the table and adapter are available.
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
				}
				InformationTable.Rows[0][ModelHashColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		/// <summary>
		/// Наименование источника данных
		/// </summary>
		[Reflection.PropertyOrder(1)]
		[Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Name)]
		public override string Text
		{
			get
			{
				// Falls back to the file name without extension. Example: path C:\db\eq.sdf with
				// no stored Name gives "eq". The getter also stores the result in base.Text.
				string filename = System.IO.Path.GetFileNameWithoutExtension(Path);
				if (InformationTable.Rows.Count < 1)
				{
					base.Text = filename;
				}
				else
				{
					DataRow infomationRow = InformationTable.Rows[0];
					if (infomationRow[NameColumnName] == DBNull.Value)
					{
						base.Text = filename;
					}
					else
					{
						var currentText = (string)infomationRow[NameColumnName];
						if (string.IsNullOrEmpty(currentText))
						{
							base.Text = filename;
						}
						else
						{
							if (base.Text != currentText)
							{
								base.Text = currentText;
							}
						}
					}
				}
				return base.Text;
			}
			set
			{
				// An empty value changes only base.Text and is not stored, so the next get returns
				// the stored name or the file name again.
				if (string.IsNullOrEmpty(value))
				{
					base.Text = value;
					return;
				}
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
				}
				InformationTable.Rows[0][NameColumnName] = value;
				InformationTableAcceptChanges();
				base.Text = value;
			}
		}

		private DataTable InformationTable
		{
			get
			{
				// Refetched when DataSet has been replaced; the guard throws when DataSet has no
				// table of that name.
				if (_informationTable == null || _informationTable.DataSet != DataSet)
				{
					_informationTable = DataSet.Tables[InformationTableName];
				}
			
				Guard.ThrowIf.Variable.IsNull(_informationTable, nameof(_informationTable));
				return _informationTable;
			}
		}

		/// <summary>
		/// Описание источника данных
		/// </summary>
		[Reflection.PropertyOrder(2)]
		[Editor(typeof(Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor),
			typeof(System.Windows.FrameworkElement))]
		public override string Description
		{
			get
			{
				if (InformationTable.Rows.Count < 1)
				{
					return string.Empty;
				}
				// MLDescription wins; Description is used only when MLDescription is DBNull or
				// empty.
				string desc = string.Empty;
				if (InformationTable.Rows[0][MlDescriptionColumnName] != DBNull.Value)
				{
					desc = (string)InformationTable.Rows[0][MlDescriptionColumnName];
				}

				if (string.IsNullOrEmpty(desc) && InformationTable.Rows[0][DescriptionColumnName] != DBNull.Value)
				{
					desc = (string)InformationTable.Rows[0][DescriptionColumnName];
				}

				return desc;
			}
			set
			{
				// The setter writes the same text to both columns, so either reading path returns
				// it.
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
					
				}
				InformationTable.Rows[0][MlDescriptionColumnName] = value;
				InformationTable.Rows[0][DescriptionColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		/// <summary>
		/// Общие сведения о базе данных. Группа элементов базы
		/// </summary>
		[Reflection.PropertyOrder(3)]
		[Reflection.PropertyAttribute(Text = PlatformLocalizationDictionary.Category,
			Category = StudioKitLocalizationDictionary.Category, TypeConverter = typeof(DbCatalogValuesProvider<DataSource>))]
		public override string Category
		{
			get
			{
				// An empty string stands for both a missing row and a DBNull category.
				if (InformationTable.Rows.Count < 1)
				{
					return string.Empty;
				}

				if (InformationTable.Rows[0][CategoryColumnName] == DBNull.Value)
				{
					return string.Empty;
				}

				return (string)InformationTable.Rows[0][CategoryColumnName];
			}
			set
			{
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
					
				}
				InformationTable.Rows[0][CategoryColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		/// <summary>
		/// Версия ветки данной базы данных
		/// </summary>
		public int BranchVersion
		{
			get
			{
				// -1 stands for no row or no value. LoadTables raises a lower stored value to
				// ApplicationInformation.BranchVersion, and CheckDataBase refuses a higher one.
				if (InformationTable.Rows.Count < 1)
				{
					return -1;
				}

				if (InformationTable.Rows[0][BranchVersionColumnName] == DBNull.Value)
				{
					return -1;
				}

				return (int)InformationTable.Rows[0][BranchVersionColumnName];
			}
			private set
			{
				// Private, so only the post-load step in LoadTables moves the stored version.
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
				}
				InformationTable.Rows[0][BranchVersionColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		public bool IsConverterApplied(string converterName)
		{
			// Parses the stored JSON once; later calls read only the cached set, so changes made
			// to the row afterwards by other means are not seen.
			if (_appliedConverters == null)
			{
				_appliedConverters = new HashSet<string>();
				if (InformationTable.Rows.Count >= 1 &&
					InformationTable.Rows[0][AppliedConvertersColumnName] != DBNull.Value)
				{
					var converters = JsonConverter
						.StringToObject<DbGraphicConverterInfo>((string)InformationTable.Rows[0][AppliedConvertersColumnName]);
					foreach (string convName in converters.Names)
					{
						_appliedConverters.Add(convName);
					}
				}
			}

			// The lookup is an exact, case-sensitive HashSet match.
			return _appliedConverters.Contains(converterName) ? true : false;
		} // IsConverterApplied

		/// <summary>
		/// Устанавливает конвертер применённым
		/// </summary>
		public void SetAppliedConverter(string converterName)
		{
			// This check also makes sure _appliedConverters is initialised before the Add below.
			if (IsConverterApplied(converterName))
			{
				return;
			}
			if (InformationTable.Rows.Count < 1)
			{
				DataRow newRow = InformationTable.NewRow();
				InformationTable.Rows.Add(newRow);
				
			}
			_appliedConverters.Add(converterName);
			// The whole set is serialized back each time, and HashSet enumeration order is
			// unspecified, so the stored names may appear in any order.
			InformationTable.Rows[0][AppliedConvertersColumnName] =
				JsonConverter.ObjectToString(new DbGraphicConverterInfo(_appliedConverters.ToList()));
			InformationTableAcceptChanges();
		} // SetAppliedConverter

		/// <summary>
		/// название фильтра для БД "Редактирование одного или группы элементов"
		/// </summary>
		[Reflection.PropertyOrder(5)]
		[Reflection.PropertyAttribute(Text = DataBaseLocalizationDictionary.РедактированиеГруппЭлементов)]
		public bool IsEnableEditMultypleObjects
		{
			get
			{
				if (InformationTable.Rows.Count < 1)
				{
					// Returns true when there is no row or value, while a row created by any
					// setter through NewRow starts with the column default false.
					return true;
				}

				if (InformationTable.Rows[0][IsEnableEditMultypleObjectsColumnName] == DBNull.Value)
				{
					return true;
				}

				return (bool)InformationTable.Rows[0][IsEnableEditMultypleObjectsColumnName];
			}
			set
			{
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
					
				}
				InformationTable.Rows[0][IsEnableEditMultypleObjectsColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		/// <summary>
		/// имя фильтра для БД "скрывать пустые таблицы моделей данных"
		/// </summary>
		[Reflection.PropertyOrder(4)]
		[Reflection.PropertyAttribute(Text = DataBaseLocalizationDictionary.СкрытьПустыеТаблицы)]
		public bool HideEmptyTable
		{
			get
			{
				// Same rules as IsEnableEditMultypleObjects: true without a row or value, false on
				// a freshly created row.
				if (InformationTable.Rows.Count < 1)
				{
					return true;
				}
				if (InformationTable.Rows[0][HideEmptyTablesColumnName] == DBNull.Value)
				{
					return true;
				}
				return (bool)InformationTable.Rows[0][HideEmptyTablesColumnName];
			}
			set
			{
				if (InformationTable.Rows.Count < 1)
				{
					DataRow newRow = InformationTable.NewRow();
					InformationTable.Rows.Add(newRow);
					
				}
				InformationTable.Rows[0][HideEmptyTablesColumnName] = value;
				InformationTableAcceptChanges();
			}
		}

		#endregion

		#region Функционал

		protected override void SetPath(string path)
		{
			base.SetPath(path);

			// An empty path leaves DataBaseType unchanged.
			if (string.IsNullOrEmpty(Path))
			{
				return;
			}

			// Extensions accepted by DbFileExtension select Sql and any other selects Xml.
			// Deserialize loads only Sql, so an Xml path opens with nothing read.
			DataBaseType = DbFileExtension.IsSupportedExtension(System.IO.Path.GetExtension(Path))
				? DataBaseType.Sql
				: DataBaseType.Xml;
		}

		/// <summary>
		/// Вызывает событие OnUnloadDataSource
		/// </summary>
		private void OnUnloadDataSource()
		{
			DataSourceUnloaded?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// <see cref="PersistentItem.Close"/>
		/// </summary>
		public override void Close()
		{
			(Parent as DataDomain)?.DataSources.Remove(this);
			// The order matters: the source leaves its domain, the adapters and connection close,
			// the opened flag resets and only then do subscribers of DataSourceUnloaded hear about
			// it.
			CloseConnection();
			_isOpened = false;
			OnUnloadDataSource();
			// The path is traced for diagnostics only.
			Trace.WriteLine($"Closed datasource: {Path}");
		}

		/// <summary>
		/// Закрытие подключения к источнику данных
		/// </summary>
		private void CloseConnection()
		{
			// Locks this instance so the disposal of adapters cannot interleave with other code
			// that locks on the same object.
			lock (this)
			{
				if (_informationTableAdapter != null)
				{
					_informationTableAdapter.Dispose();
					// Set to null so ReopenConnection knows it has to read the information table
					// again.
					_informationTableAdapter = null;
				}
				foreach (DataTypedSource dataTypedSource in DataTypedSources)
				{
					dataTypedSource.ClearAdapters();
				}
				DbConnection.CloseConnection();
			}
		}

		/// <summary>
		/// Метод сохраняет текущую схему данных в файл
		/// </summary>
		/// <param name="path">Имя файла</param>
		public override void SaveAs(string path)
		{
			// Moving to another path resets the saved flag before the base class writes the file.
			if (_saved)
			{
				if (path != Path)
				{
					_saved = false;
				}
			}
			base.SaveAs(path);
		}

		/// <summary>
		/// Создаёт CeTable из dataTable 
		/// </summary>
		private CeTable CreateCeTable(DataTable dataTable)
		{
			// Recorded so FillTable retries a failed fill of this table instead of giving up at
			// once.
			_createdTables.Add(dataTable.TableName);
			var ceTable = new CeTable(dataTable.TableName);
			foreach (DataColumn dataColumn in dataTable.Columns)
			{
				CeColumn ceColumn = CreateCeColumn(dataColumn);
				if (dataColumn.ColumnName == "id")
				{
					// id is forced to a non-autoincrement int primary key, so the id values come
					// from the DataTable's own auto-increment.
					ceColumn.Type = SqlDbType.Int;
					ceColumn.Autoincrement = false;
					ceColumn.PrimaryKey = true;
					ceTable.Columns.Add(ceColumn);
				}
				else
				{
					ceTable.Columns.Add(ceColumn);
				}
			}

			var dataObjectTable = dataTable as CustomDataTable;
			if (dataObjectTable != null)
			{
				// Lazy-load primitive fields have no DataTable column but still need an SQL
				// column; their type and default come from DataTypedSource.
				foreach (DataFieldPrimitive dataField in dataObjectTable.DataType.DataFieldsPrimitive)
				{
					if (dataField.IsLazyLoad)
					{
						Type propType = dataField.GetPropertyType();

						CeColumn column = CreateCeColumn(dataField.Name, DataTypedSource.GetColumnType(propType), DataTypedSource.GetDefaultValue(dataField, propType),
							dataObjectTable.DataType, dataTable.TableName);

						ceTable.Columns.Add(column);
					}
				}
			}
			return ceTable;
		}

		/// <summary>
		/// Создаёт CeColumn из dataColumn
		/// </summary>
		private CeColumn CreateCeColumn(DataColumn dataColumn)
		{
			// The model DataType is known only for CustomDataTable; other tables, such as link and
			// information tables, pass null.
			var dataObjectTable = dataColumn.Table as CustomDataTable;

			DataType dataType = null;
			if (dataObjectTable != null)
			{
				dataType = dataObjectTable.DataType;
			}

			return CreateCeColumn(dataColumn.ColumnName, dataColumn.DataType, dataColumn.DefaultValue,
				dataType, dataColumn.Table.TableName, dataColumn.MaxLength);
		} // CreateCeColumn

		private CeColumn CreateCeColumn(string columnName, Type columnDataType, object columnDefaultValue, DataType tableDataType, string tableName,
			int columnMaxLength = -1)
		{
			// Maps CLR types to SQL: bool to Bit (default 0 or 1), int and enums to Int (default 0
			// or the value), CwColor and string to nullable NText, double to Float (default 0),
			// and ImageSource and byte[] to Image. Other types leave Type unset.
			var column = new CeColumn { Name = columnName };
			if (columnDataType == typeof(bool))
			{
				column.Type = SqlDbType.Bit;
				if (columnDefaultValue == DBNull.Value)
				{
					column.Default = 0;
				}
				else
				{
					// Example: a true default becomes 1 and a false or missing default becomes 0.
					column.Default = (bool)columnDefaultValue == false ? 0 : 1;
				}
			}
			else if (columnDataType == typeof(int) || columnDataType.IsEnum)
			{
				column.Type = SqlDbType.Int;
				if (columnDefaultValue == DBNull.Value)
				{
					column.Default = 0;
				}
				else
				{
					column.Default = (int)columnDefaultValue;
				}
				// A column that holds a parent reference gets no default, so a new row does not
				// point at id 0.
				var dfParent = tableDataType?.DataFieldsParent[columnName];
				if (dfParent != null)
				{
					column.Default = null;
				}
			}
			else if (columnDataType == typeof(CwColor))
			{
				column.Type = SqlDbType.NText;
				column.Nullable = true;
				column.Default = columnDefaultValue;
			}
			else if (columnDataType == typeof(string))
			{
				column.Type = SqlDbType.NText;
				column.Nullable = true;
				column.Default = columnDefaultValue;
			}
			else if (columnDataType == typeof(double))
			{
				column.Type = SqlDbType.Float;
				if (columnDefaultValue == DBNull.Value)
				{
					column.Default = 0;
				}
				else
				{
					column.Default = columnDefaultValue;
				}
			}
			else if (columnDataType == typeof(System.Windows.Media.ImageSource))
			{
				column.Type = SqlDbType.Image;
			}
			else if (columnDataType == typeof(byte[]))
			{
				column.Type = SqlDbType.Image;
				if (DataTypedSources[tableName] != null)
				{
					var dfp = DataTypedSources[tableName].DataType.DataFieldsPrimitive[columnName] as DataFieldPrimitive;
					if (dfp != null && dfp.GetPropertyType() == typeof(System.Windows.Media.ImageSource))
					{
						column.Type = SqlDbType.Image;
					}
				}
			}
			return column;
		} // CreateCeColumn

		/// <summary>
		/// Метод открывает xml-файл со схемой данных
		/// </summary>
		/// <param name="path">Имя файла</param>
		public override void Open(string path)
		{
			// A null path opens a file dialog filtered to the two database extensions; cancelling
			// it returns without opening anything.
			if (path == null)
			{
				var dlg = new System.Windows.Forms.OpenFileDialog
				{
					Filter = $"DataSource files " +
						$"(*{DbFileExtension.SdfExtension};" +
						$"*{DbFileExtension.LdbExtension})" +
						$"|*{DbFileExtension.SdfExtension};" +
						$"*{DbFileExtension.LdbExtension}"
				};
				if (dlg.ShowDialogOnOwner(_dialogStack) != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}
				path = dlg.FileName;
			}

			base.Open(path);
			// Marked saved only after the base Open has finished.
			_saved = true;
		}

		private void ClearObsoleteTables()
		{
			foreach (DataTypedSource typedSource in DataTypedSources)
			{
				// Called from the finally block of LoadTables, so obsolete types are cleared even
				// after a failed load.
				if (typedSource.DataType.IsObsolete)
				{
					typedSource.SqlClear();
				}
			}
		}

		protected override void Deserialize()
		{
			// Starts each load with an empty list of created tables; only Sql databases are read.
			_createdTables.Clear();
			switch (DataBaseType)
			{
				case DataBaseType.Sql:
					{
						DeserializeSql();
						break;
					}
			}
		}


		/// <summary>
		/// Подключение к базе данных
		/// </summary>
		private CeCatalog CeCatalog
		{
			get
			{
				// Built on first use from DbConnection and reused afterwards, including after
				// CloseConnection.
				if (_ceCatalog == null)
				{
					_ceCatalog = new CeCatalog();
					_ceCatalog.Create(DbConnection);
				}
				return _ceCatalog;
			}
		}

		/// <summary>
		/// Проверяет базу данных
		/// </summary>
		/// <param name="strColumns">Таблицы и соотв. коллонки которые необходимо перевести из строки в memo</param>
		/// <param name="defValColumns">Таблицы и соотв. коллонки которые необходимо обновить</param>
		private void CheckDataBaseSdf(out List<string[]> strColumns,
			out List<string[]> defValColumns, out List<string[]> columnsForRemove)
		{
			// Fresh lists are filled while every DataSet table is checked, the information and
			// link tables included.
			strColumns = new List<string[]>();
			defValColumns = new List<string[]>();
			columnsForRemove = new List<string[]>();

			// ReSharper disable once ForCanBeConvertedToForeach
			foreach (DataTable dataTable in DataSet.Tables)
			{
				// Проверка таблицы и колонок
				CheckTable(CeCatalog, strColumns, defValColumns, columnsForRemove, dataTable);
			}
		} // CheckDataBaseSdf

		private bool Backup()
		{
			// Picks the first free name. Example: when eq.sdf.bak exists, eq.sdf.bak0, eq.sdf.bak1
			// and so on are tried in turn, so numbering starts at 0.
			string backupFilename = $"{Path}.bak";

			if (File.Exists(backupFilename))
			{
				var i = 0;
				while (File.Exists(backupFilename = $"{Path}.bak{i}"))
				{
					i++;
				}
			}

			try
			{
				File.Copy(Path, backupFilename);
			}
			catch (Exception)
			{
				// Returns false only when the message box result is not OK, so acknowledging the
				// warning lets the update go on without a backup.
				if (_messageBox.Show(
						string.Format(
							LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary
								.НевозможноСоздатьРезервнуюКопиюБазыНомерФайлаУжеСуществует_имяТекущегоФайла),
							Path),
						LocalizationManagerExtension.GetLocalizedString(
							StudioKitLocalizationDictionary.ОшибкаВосстановленияБД), MessageBoxButton.OK,
						MessageBoxImage.Warning) !=
					DialogResult.OK)
				{
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Проверяет БД
		/// </summary>
		private void CheckDataBase()
		{
			// A matching hash skips every structural step below, so the fast path costs only one
			// hash and one read of the information table.
			bool compatibility = ChechModelHash();

			if (compatibility)
			{
				//Hash модели и БД совпадают, можно не обновлять структуру БД
				return;
			}

			// A file stamped by a newer branch is closed and refused; the exception stops
			// LoadTables before any table is filled.
			if (BranchVersion > ApplicationInformation.BranchVersion)
			{
				Close();

				var info = string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.БазаДанныхБылаОткрытаВБолееНовойВерсииПриложения_ПутьКБазе__0_), Path);
				_messageBox.Show(info, LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ОшибкаОткрытияБД), MessageBoxButton.OK, MessageBoxImage.Warning);
				throw new CantLoadTablesException(info);
			}

			// A backup is required before any ALTER or UPDATE; without one, the load is stopped
			// with the same exception.
			if (!Backup())
			{
				string msg = string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НевозможноСоздатьРезервнуюКопиюБазы_ПутьКБазе__0_), Path);
				_messageBox.Show(msg, LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ОшибкаОткрытияБД), MessageBoxButton.OK, MessageBoxImage.Warning);
				throw new CantLoadTablesException(msg);
			}

			var stopWatch = Stopwatch.StartNew();

			//Если переходим с более старой версии БД на новую, то в Hash будет пусто, будем выполнять проверки таблиц и конвертацию данных
			var strColumns = new List<string[]>();
			var defValColumns = new List<string[]>();
			var columnsForRemove = new List<string[]>();

			// Xml leaves the lists empty, so nothing is altered, but the hash is still recomputed
			// and stored below.
			switch (DataBaseType)
			{
				case DataBaseType.Xml:
					{
						break;
					}
				case DataBaseType.Sql:
					{
						//DbCheckType == Sql
						CheckTablesOldNames();
						// ReSharper disable once RedundantAssignment
						CheckDataBaseSdf(out strColumns, out defValColumns, out columnsForRemove);
						break;
					}
                default:
					throw new ArgumentOutOfRangeException();
			}

			// Entered when there are columns to widen or to drop; the default-value pass further
			// down runs on its own condition.
			if (strColumns.Count > 0 || columnsForRemove.Count > 0)
			{
				for (var i = 0; i < strColumns.Count; i++)
				{
					try
					{
						// Memo is the type name for non-Sql databases; Sql uses ntext.
						string memoString = "Memo";
						if (DataBaseType == DataBaseType.Sql)
						{
							memoString = "ntext";
						}
						using (DbCommand str =
							CreateDbCommand(
								$"ALTER TABLE [{strColumns[i][0]}] ALTER COLUMN [{strColumns[i][1]}] {memoString};",
								DbConnection))
						{
							str.ExecuteNonQuery();
						}
					}
					catch (DbException excTest)
					{
						if (DbConnection.IsIoErrorException(excTest))
						{
							_messageBox.Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ФайлНеНайден));
							// An IO error stops the whole method, so the new hash is not stored
							// and the next load runs the check again.
							return;
						}
						ExceptionLogger.Log(excTest,
							string.Format(
								LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary
									.ОшибкаКонвертированияПоля_0_ВТаблице_1_),
								strColumns[i][1], strColumns[i][0]));
					}
					catch (Exception ex3)
					{
						ExceptionLogger.Log(ex3,
							string.Format(
								LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary
									.ОшибкаКонвертированияПоля_0_ВТаблице_1_),
								strColumns[i][1], strColumns[i][0]));
					}
				}

				// A column that is not in the model is kept when an old-field converter names it
				// as OldName for a field of the same table's type, or when it is a primitive field
				// of the typed source, such as a lazy-load field. Example: table Pump keeps column
				// Img when a converter for Pump has OldName "Img".
				var dataModel = (DataModel.DataModel) AddIn.DataModel;
				Dictionary<Type, DataModel.DataModel.OldFieldConverter> modelDictionary = dataModel.GetOldFieldConverters();
				foreach (string[] columnForRemove in columnsForRemove)
				{
					string tableName = columnForRemove[0];
					string columnName = columnForRemove[1];
					bool needDelete = true;
					foreach (KeyValuePair<Type, DataModel.DataModel.OldFieldConverter> converterByModelType in modelDictionary)
					{
						var fieldConverters = dataModel.GetOldFieldConverters(converterByModelType.Key);
						if (fieldConverters == null)
						{
							continue;
						}
						if (
							!fieldConverters.Values.Any(
								value => value.OldName == columnName))
						{
							continue;
						}
						if (
							fieldConverters.Where(
								imageConverter => imageConverter.Value.OldName == columnName)
								.Any(imageConverter => imageConverter.Key.DataType.Name == tableName))
						{
							needDelete = false;
						}
					}
					if (needDelete && DataTypedSources[tableName]?.DataType.DataFieldsPrimitive[columnName] != null)
					{
						needDelete = false;
					}

					if (!needDelete)
					{
						continue;
					}
					try
					{
						// Sql drops the column through the catalog and other types through a raw
						// ALTER TABLE; a table missing from the catalog is skipped.
						if (DataBaseType == DataBaseType.Sql)
						{
							var table = CeCatalog.Tables.Find(t => t.Name == tableName);
							table?.RemoveColumn(columnName, DbConnection);
						}
						else
						{
							using (DbCommand dbCommand =
								CreateDbCommand($"ALTER TABLE [{tableName}] DROP COLUMN [{columnName}];", DbConnection))
							{
								dbCommand.ExecuteNonQuery();
							}
						}
					}
					catch (Exception exTest2)
					{
						ExceptionLogger.Log(exTest2,
							string.Format(
								LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary
									.ОшибкаКонвертированияПоля_0_ВТаблице_1_),
								tableName, columnName));
					}
				}
			}
			if (defValColumns.Count > 0)
			{
				foreach (string[] column in defValColumns)
				{
					// Newly added columns are filled with the model default. Columns without a
					// default are skipped and stay at the SQL column default.
					DataColumn modelColumn = DataSet.Tables[column[0]].Columns[column[1]];
					if (modelColumn.DefaultValue == DBNull.Value || modelColumn.DefaultValue == null)
					{
						continue;
					}
					try
					{
						var defVal = string.Empty;
						object defValObj = modelColumn.DefaultValue;
						// Formats the default as SQL text: a bool as "1"/"0" for Sql or
						// "True"/"False" otherwise, an int or enum as a number, a string in single
						// quotes for Sql or double quotes otherwise, and a double through
						// Converter.ToString. Other types give empty text and no update. Example:
						// a false bool in Sql gives UPDATE [Pump] SET [Flag] = 0;
						if (defValObj is bool)
						{
							defVal = (bool)defValObj ? "True" : "False";
							if (DataBaseType == DataBaseType.Sql)
							{
								defVal = (bool)defValObj ? "1" : "0";
							}
						}
						else if (defValObj is int || defValObj.GetType().IsEnum)
						{
							// A boxed enum can be unboxed to int when its underlying type is int.
							defVal = ((int)defValObj).ToString();
						}
						else if (defValObj is string)
						{
							defVal = $"\"{defValObj}\"";
							if (DataBaseType == DataBaseType.Sql)
							{
								defVal = $"'{defValObj}'";
							}
						}
						else if (defValObj is double)
						{
							defVal = Converter.ToString((double)defValObj);
						}

						if (!string.IsNullOrEmpty(defVal))
						{
							using (
								DbCommand updateTableCommand =
									CreateDbCommand(
										$"UPDATE [{column[0]}] SET [{column[1]}] = {defVal};",
										DbConnection))
							{
								updateTableCommand.ExecuteNonQuery();
							}
						}
					}
					catch (Exception exTest3)
					{
						ExceptionLogger.Log(exTest3,
							string.Format(
								LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary
									.ОшибкаКонвертированияПоля_0_ВТаблице_1_), column[1], column[0]));
					}
				}
			}
			// The information row is read again before ModelHash is set, and the setter stores the
			// new hash, so the next open takes the fast path.
			FillInformationTable();
			ModelHash = GetModelHash();
			stopWatch.Stop();
			Trace.WriteLine($"CheckDataBaseSdf(\"{DbConnection.DatabaseName}\") : {stopWatch.Elapsed}");
		} // CheckDataBase

		private void CheckTablesOldNames()
		{
			// Renames a table only when the type has an OldName, no table has the new name yet and
			// a table with the old name exists. Failures are logged per type and the loop
			// continues.
			foreach (IDataType type in (AddIn.DataBase.GetAllDataTypes()))
			{
				try
				{
					if (string.IsNullOrEmpty(type.OldName))
					{
						continue;
					}
					if (CeCatalog.Tables.Any(existedTable => existedTable.Name == type.Name))
					{
						continue;
					}
					CeTable realTable = CeCatalog.Tables.FirstOrDefault(table => table.Name == type.OldName);
					if (realTable == null)
					{
						continue;
					}
					realTable.RenameTable(type.Name, DbConnection);
				}
				catch (Exception ex)
				{
					ExceptionLogger.Log(ex,
						string.Format(
							LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ОшибкаКонвертированияТаблицы_0_),
							type.Name));
				}
			}
		} // CheckTablesOldNames

		/// <summary>
		/// Создаёт DbCommand в зависимости от типа базы данных
		/// </summary>
		internal static DbCommand CreateDbCommand(string format, IDataSourceConnection connection)
		{
			// Passes the text through unchanged; the connection decides which provider command is
			// created.
			Guard.ThrowIf.Argument.IsNull(connection,nameof(connection));
			return connection.CreateDbCommand(format);
		}

		/// <summary>
		/// Проверяет корректность существующей таблицы dataTable, если таблица отсутствует, то создаёт её
		/// </summary>
		/// <param name="adoxCatalog">Основной объект для доступа к БД</param>
		/// <param name="strColumns">Список столбцов, которые нужно преобразовать в формат memo</param>
		/// <param name="defValColumns">Список столбцов, которые нужно обновить записав в них значения по умолчанию</param>
		/// <param name="columnsForRemove">Список столбцов, которые нужно удалить</param>
		/// <param name="dataTable">Проверяемая таблица</param>
		private void CheckTable(CeCatalog adoxCatalog, List<string[]> strColumns, List<string[]> defValColumns, ICollection<string[]> columnsForRemove, DataTable dataTable)
		{
			bool orderColumnExists = false;
			// Tables are matched by exact name.
			CeTable adoxTable = adoxCatalog.Tables.FirstOrDefault(table => dataTable.TableName == table.Name);

			if (adoxTable != null)
			{
				// Если в sql-таблице существует данная таблица,
				// то проверяем корректность колонок в данной таблице
				// и если нужно, то добавляем отсутствующие колонки
				orderColumnExists = CheckColumns(strColumns, defValColumns,
					dataTable, adoxTable);

				//Проверяем на наличие лишних колонок в таблице
				foreach (
					CeColumn adoxColumn in adoxTable.Columns)
				{
					// SQL columns without a DataTable column of the same name are queued for
					// removal; CheckDataBase may still keep them.
					bool remove = !(
						from DataColumn dataColumn in
							dataTable.Columns
						where adoxColumn.Name == dataColumn.ColumnName
						select dataColumn).Any();
					if (remove)
					{
						columnsForRemove.Add(new[]
						{
							dataTable.TableName,
							adoxColumn.Name
						});
					}
				}
			}
			else
			{
				//Если в sql-таблице не существует данная таблица,
				//то пробуем её создать
				try
				{
					// A creation failure is ignored, and the table is then missing when FillTable
					// reads it.
					CeTable newAdoxTable = CreateCeTable(dataTable);
					adoxCatalog.AppendTable(newAdoxTable, DbConnection);
				}
				catch
				{
				}
			}

			//Если таблица существует или была создана, то проверяем корректность значений порядковых номеров
			if (orderColumnExists)
			{
				CheckOrderNumber(dataTable.TableName);
			}
		} // CheckTable

		/// <summary>
		/// Проверяет колонки в существующей таблице dataTable
		/// </summary>
		/// <param name="strColumns">Список столбцов, которые нужно преобразовать в формат memo</param>
		/// <param name="defValColumns">Список столбцов, которые нужно обновить записав в них значения по умолчанию</param>
		/// <param name="dataTable">Проверяемая таблица</param>
		/// <param name="adoxTable">Подключение к БД</param>
		private bool CheckColumns(ICollection<string[]> strColumns, ICollection<string[]> defValColumns, DataTable dataTable, CeTable adoxTable)
		{
			bool orderColumnExists = false;

			//Проверяем все колонки проверяемой таблицы
			foreach (DataColumn dataColumn in dataTable.Columns)
			{
				bool exists = false;
				foreach (CeColumn adoxColumn in adoxTable.Columns)
				{
					if (adoxColumn.Name != dataColumn.ColumnName)
					{
						continue;
					}
					exists = true;
					// A string column with MaxLength over 255 or unlimited (-1), stored as
					// anything but NText, is queued for conversion. Example: MaxLength 300 on an
					// nvarchar column is queued, MaxLength 100 is not.
					if (dataColumn.DataType == typeof(string) && (dataColumn.MaxLength > 255 || dataColumn.MaxLength == -1)
						&& adoxColumn.Type != SqlDbType.NText)
					{
						//Если колонка имеет тип String, размером более 255 или без ограничений, но в таблице базы она имеет не соответсвующий тип
						//member пополняем этой колонкой, чтобы преобразовать её значения в формат memo
						strColumns.Add(new[]
						{
							dataTable.TableName,
							dataColumn.ColumnName
						});
					}
					break;
				}
				if (!exists)
				{
					//Если мы не нашли нужную нам колонку в БД, то создаём её
					try
					{
						// A missing column is created and queued for the default-value update; if
						// creation fails, it is neither created nor queued.
						CeColumn newAdoxColumn = CreateCeColumn(dataColumn);
						adoxTable.AppendColumn(newAdoxColumn, DbConnection);
						defValColumns.Add(new[]
						{
							dataTable.TableName,
							dataColumn.ColumnName
						});
					}
					catch
					{
					}
				}
				else
				{
					//Проверяем enum'ы, если в них были сделаны замены, то добавляем соответствующие колонки в массив 
					// ReSharper disable once RedundantJumpStatement
					CheckEnumForConvert(dataTable, dataColumn);
				}

				//Если мы нашли колонку OrderNumber, то отмечем, что порядковые номера нужно будет проверить
				if (dataColumn.ColumnName == "OrderNumber")
				{
					// An OrderNumber column triggers renumbering of rows that have no order value.
					orderColumnExists = true;
				}
			}

			var dataObjectTable = dataTable as CustomDataTable;
			if (dataObjectTable != null)
			{
				// Adds SQL columns for lazy-load fields, which have no DataTable column for the
				// loop above to find.
				foreach (DataFieldPrimitive dataField in dataObjectTable.DataType.DataFieldsPrimitive)
				{
					if (!dataField.IsLazyLoad)
					{
						continue;
					}
					bool exists = adoxTable.Columns.Any(adoxColumn => adoxColumn.Name == dataField.Name);
					if (exists)
					{
						continue;
					}
					try
					{
						Type propType = dataField.GetPropertyType();

						CeColumn newAdoxColumn = CreateCeColumn(dataField.Name, DataTypedSource.GetColumnType(propType), DataTypedSource.GetDefaultValue(dataField, propType),
							dataObjectTable.DataType, dataTable.TableName);

						adoxTable.AppendColumn(newAdoxColumn, DbConnection);
					}
					catch
					{
					}
				}
			}
			return orderColumnExists;
		} // CheckColumns


		private void CheckEnumForConvert(DataTable dataTable, DataColumn dataColumn)
		{
			// enum в sql-таблице заменяется int
			if (!dataColumn.DataType.IsEnum || !EnumManager.NeedConvertEnumValue(dataColumn.DataType))
			{
				return;
			}

			List<DataColumn> columns;
			if (!_enumForConvertColumnsDictionary.TryGetValue(dataTable, out columns))
			{
				columns = new List<DataColumn>();
				_enumForConvertColumnsDictionary.Add(dataTable, columns);
			}
			if (!columns.Contains(dataColumn))
			{
				columns.Add(dataColumn);
			}
		}

		/// <summary>
		/// Проверяет порядковые номера для коллекции объектов
		/// </summary>
		private void CheckOrderNumber(string tableName)
		{
			// Reads the table ordered by OrderNumber, so the last row holds the highest number,
			// and empty numbers get values counted up from it. Example: [null, null, 3, 5] starts
			// at 6 and becomes [6, 7, 3, 5]; an all-null table is numbered 1, 2, 3 and so on.
			var dataSet = new DataSet();
			DbDataAdapter adapter =
				DbConnection.CreateDbDataAdapter("select " + FormatColumnString(DataSet.Tables[tableName]) +
					" from [" + tableName + "] order by [OrderNumber]");

			try
			{
				adapter.Fill(dataSet, tableName);
				if (dataSet.Tables[tableName].Rows.Count > 0)
				{
					object orderValObj = dataSet.Tables[tableName].Rows[dataSet.Tables[tableName].Rows.Count - 1]["OrderNumber"];
					var i = 1;
					if (orderValObj != DBNull.Value)
					{
						i = Convert.ToInt32(orderValObj) + 1;
					}
					foreach (
						DataRow row in dataSet.Tables[tableName].Rows)
					{
						if (row["OrderNumber"] == DBNull.Value)
						{
							row["OrderNumber"] = i;
						}
						i++;
					}
					// The command builder, with bracket quoting, supplies the update command that
					// writes the new numbers back; any failure of the read or write is ignored.
					DbCommandBuilder cb = CreateDbCommandBuilder(adapter);
					cb.QuotePrefix = "[";
					cb.QuoteSuffix = "]";
					adapter.Update(dataSet.Tables[tableName]);
				}
			}
			catch (Exception)
			{
				//Если такой таблицы нет, то нам и не понадобится индекс для неё
			}
		} // CheckOrderNumber

		/// <summary>
		/// Форматирует строку со списком колонок table в формате [CollumnName1], [CollumnName2]...
		/// </summary>
		private static string FormatColumnString(DataTable table)
		{
			// Builds "[a], [b], " and cuts it at the last comma, giving "[a], [b]". A table with
			// no columns gives index -1, and Substring throws ArgumentOutOfRangeException.
			return table.Columns.Cast<DataColumn>().Aggregate(string.Empty, (current, clm) => current + string.Format("[{0}], ", clm.ColumnName))
				.Substring(0, table.Columns.Cast<DataColumn>().Aggregate(string.Empty, (current, clm) => current + string.Format("[{0}], ", clm.ColumnName)).LastIndexOf(','));
		} // FormatColumnString

		/// <summary>
		/// Загружает таблицы
		/// </summary>
		private void LoadRelations()
		{
			// The list is rebuilt on each call, and only child tables of relations start a load,
			// each pulling its parents in first.
			loadedTables = new List<DataTable>();

			//Проходим по связям с целью определения таблиц, которые нельзя загружать до загрузки других таблиц
			foreach (DataRelation dataRelation in DataSet.Relations)
			{
				//В свойствах RelationStructure будут храниться данные о предках соотв. элемента DataColumn
				if (!loadedTables.Contains(dataRelation.ChildTable))
				{
					// Skipped when an earlier recursion has already loaded the table.
					LoadRelation(dataRelation.ChildTable);
				}
			}
		}

		/// <summary>
		/// Рекурсивная функция загрузки таблицы с учётом связей
		/// </summary>
		private void LoadRelation(DataTable table)
		{
			// Parents are loaded before the table itself, so a child's reference columns point at
			// rows that are already present.
			foreach (DataRelation relation in DataSet.Relations)
			{
				if (relation.ChildTable == table && !loadedTables.Contains(relation.ParentTable))
				{
					LoadRelation(relation.ParentTable);
				}
			}
			foreach (DataTypedSource typedSource in DataTypedSources)
			{
				// Tables are matched to typed sources by name; link tables have no typed source,
				// so they are neither filled here nor added to loadedTables.
				if (typedSource.Name != table.TableName)
				{
					continue;
				}
				FillTable(typedSource);
				// Recorded only after the fill, so the Contains checks in LoadRelations and
				// LoadRelation skip it afterwards.
				loadedTables.Add(typedSource.DataTable);
			}
		} // LoadRelation

		/// <summary>
		/// Заполняет таблицу
		/// </summary>
		private void FillTable(DataTypedSource typedSource)
		{
			// Selects every DataTable column ordered by OrderNumber; the adapter is kept on the
			// typed source for later updates, and enum values are converted right after the fill.
			string sqlCommand =
				$"select {FormatColumnString(typedSource.DataTable)} from [{typedSource.DataTable.TableName}] order by [OrderNumber]";
			DbDataAdapter adapter = FillTable(typedSource.DataTable.TableName, sqlCommand);
			typedSource.DataAdapter = adapter;
			ConvertEnum(typedSource);
		}

		/// <summary>
		/// Десериализация БД MS Sql Ce
		/// </summary>
		private void DeserializeSql()
		{
			// Initialize runs again so that data types added to the model after construction get
			// typed sources before the file is read.
			Initialize();
			//Создаём типизированные данные, если их не существует
			Guard.ThrowIf.Variable.IsNull(Path, nameof(Path));

			DbConnection.OpenConnection(Path);
			// Only the information row is read here; the data tables wait for LoadTables.
			TryFillDataBaseInfoTable();
		}

		private void TryFillDataBaseInfoTable()
		{
			try
			{
				// Errors are ignored; the adapter is assigned before the fill, so even a failed
				// read leaves it in place for later writes.
				FillInformationTableWithSelectRequest(SelectBaseDbInfoCommandText());
			}
			catch
			{
			}
		}

		private static string SelectBaseDbInfoCommandText()
		{
			// Reads id and five columns only, so a file whose information table lacks ModelHash,
			// BranchVersion, AppliedConverters or MLDescription can still be read.
			string commandText =
				$"select [id], [{NameColumnName}], [{DescriptionColumnName}], [{HideEmptyTablesColumnName}], [{IsEnableEditMultypleObjectsColumnName}], [{CategoryColumnName}] from [{InformationTableName}]";
			return commandText;
		}

		/// <summary>
		/// Переоткрывает соединение  с источником данных
		/// </summary>
		public bool ReopenConnection()
		{
			// Returns false without trying when the file no longer exists.
			if (!IsExist)
			{
				return false;
			}
			try
			{
				DbConnection.ReopenConnection();
				// CloseConnection disposes the information adapter, so it is rebuilt and the row
				// read again here.
				if (_informationTableAdapter == null)
				{
					TryFillDataBaseInfoTable();
				}
				IsBroken = false;
				return true;
			}
			catch (DbException e)
			{
				// Only a DbException is caught: it marks the source broken and is reported; other
				// exceptions reach the caller.
				IsBroken = true;
				_messageBox.Show(e.Message, PlatformLocalizationDictionary.ОшибкаВоВремяРаботыПриложения);
				return false;
			}
		} // ReopenConnection

		/// <summary>
		/// Заполняет информационную таблицу, которая содержит информацию о схеме данных, и соответсвие схемы данных модели данных
		/// </summary>
		private void FillInformationTable()
		{
			// Selects every column of the in-memory information table, so each of them must exist
			// in SQL; CompatibleWithModel checks this first.
			string commandText = "select " + FormatColumnString(InformationTable) + " from [DSInformation]";
			FillInformationTableWithSelectRequest(commandText);
		}

		/// <summary>
		/// Заполняет информационную таблицу, которая содержит информацию о схеме данных, и соответсвие схемы данных модели данных
		/// </summary>
		/// <param name="selectCommandText">Команда выбора записи из таблицы Информации о объекте базы данных</param>
		private void FillInformationTableWithSelectRequest(string selectCommandText)
		{
			_informationTableAdapter = DbConnection.CreateDbDataAdapter(selectCommandText);

			bool broken = false;
			try
			{
				// The fill merges into DSInformation by its id primary key instead of adding
				// duplicate rows.
				_informationTableAdapter.Fill(DataSet, InformationTableName);
			}
			catch
			{
				//Если не удалось открыть информационную таблицу, пробуем заполнить её повторно
				broken = true;
			}
			if (broken)
			{
				// A single retry; a second failure goes to the caller.
				_informationTableAdapter.Fill(DataSet, InformationTableName);
			}
		} // FillInformationTableWithSelectRequest

		/// <summary>
		/// заполняет каждую таблицу, и создаёт соотв. связи
		/// </summary>
		internal void LoadTables()
		{
			// Runs once per open; later calls return at once, and so do calls on a source that is
			// not open.
			if ((!IsOpened) || (IsTablesLoaded))
			{
				return;
			}
			// May close the source and throw CantLoadTablesException before anything is filled.
			CheckDataBase();
			var stopWatch = new Stopwatch();
			stopWatch.Start();
			try
			{
				using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
				{
					// Set before loading, so calls made during the load (for example Select, which
					// calls LoadTables) return instead of starting a second load.
					IsTablesLoaded = true;
					BeginLoadData();
					var tables = new List<DataTypedSource>();
					LoadRelations();
					// Collects the typed sources already filled through relations so the next loop
					// does not fill them twice.
					foreach (DataTable loadedTable in loadedTables)
					{
						foreach (DataTypedSource dataTypedSource in DataTypedSources)
						{
							if (dataTypedSource.Name == loadedTable.TableName)
							{
								tables.Add(dataTypedSource);
							}
						}
					}
					foreach (DataTypedSource dataTypedSource in DataTypedSources)
					{
						if (!tables.Contains(dataTypedSource))
						{
							FillTable(dataTypedSource);
						}
						// The link-table adapters are rebuilt on each load, one per non-virtual
						// list field, each reading id, key1 and key2.
						dataTypedSource.AdaptersForCollection.Clear();
						foreach (
							DataFieldList dfl in dataTypedSource.DataType.DataFieldsList.OfType<DataFieldList>())
						{
							if (dfl.IsVirtualList)
							{
								//Данные коллекции хранятся в виде объекта в записи родителя в колонке одноименной со свойством коллеции
								//Таблица создваться не должна
								continue;
							}

							string tableListName = GetTableListName(dfl);
							string sqlCommand = "select [id], [key1], [key2] from [" + tableListName + "]";
							DbDataAdapter adapter = FillTable(tableListName, sqlCommand);
							dataTypedSource.AdaptersForCollection.Add(adapter, tableListName);
						}
					}

					//Проходим по данным, чтобы  после загрузки связанных таблиц отогразить информацию о связаных коллекциях
					//и о связаных объектах, если таковая имеется
					foreach (DataTypedSource typedSource in DataTypedSources)
					{
						//Связаные объекты
						if (typedSource.DataType.DataFieldsChildren.Count != 0)
						{
							// Children and lists are resolved only after every table and link
							// table is filled, so each referenced row is present.
							foreach (DataObject dataObject in typedSource.DataObjects)
							{
								dataObject.LoadChildren(dataObject.Object, true);
							}
						}

						//Списки объектов
						if (typedSource.DataType.DataFieldsList.Count > 0)
						{
							foreach (DataObject dataObject in typedSource.DataObjects)
							{
								dataObject.LoadList(dataObject.Object, true);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Shows the full exception text and rethrows; the finally block below still runs.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
				throw;
			}
			finally
			{
				// These steps run even after a failed load: old-value conversion, EndLoadData with
				// the converters, clearing of obsolete tables and raising the branch version.
				DataBaseConverter.ConvertOldValues(this);
				EndLoadData();
				stopWatch.Stop();
				ClearObsoleteTables();
				if (BranchVersion < ApplicationInformation.BranchVersion)
				{
					BranchVersion = ApplicationInformation.BranchVersion;
				}
				Trace.WriteLine($"LoadTables({Path}) : {stopWatch.Elapsed}");
			}
		} //LoadTables

		/// <summary>
		/// Проводит конвертацию enum'ов, которые были заменены в библиотеке путем конвертации enum или его отдельных значений
		/// </summary>
		private void ConvertEnum(DataTypedSource typedSource)
		{
			// For each recorded enum column, every converter rewrites the rows holding its old
			// value. Example: OldValue 3 on column State gives the filter "State=3", and each
			// matching row gets NewValue.
			List<DataColumn> columns;
			if (!_enumForConvertColumnsDictionary.TryGetValue(typedSource.DataTable, out columns))
			{
				return;
			}

			foreach (DataColumn dataColumn in columns)
			{
				List<EnumConvertAttribute> converters;
				if (!EnumManager.TryGetEnumConverters(dataColumn.DataType, out converters))
				{
					continue;
				}

				foreach (EnumConvertAttribute converter in converters)
				{
					string filter =
						$"{dataColumn.ColumnName}={Convert.ToInt32(converter.OldValue)}";
					foreach (DataRow row in typedSource.DataTable.Select(filter))
					{
						row[dataColumn] = converter.NewValue;
					}
				}
			}
			typedSource.AcceptChanges();
		} // ConvertEnum

		/// <summary>
		/// Вызывает метод BeginLoadData у DataTypedSources
		/// </summary>
		private void BeginLoadData()
		{
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				dataTypedSource.BeginLoadData();
			}
		}

		/// <summary>
		/// Вызывает конвертеры и метод EndLoadData у DataTypedSources
		/// </summary>
		private void EndLoadData()
		{
			// Converters from all typed sources are collected first, then sorted by PriorityLevel
			// across sources, so a priority 1 converter of one type runs before a priority 5
			// converter of another.
			var converterCalls = new List<ConverterCall>();
			foreach (DataTypedSource typedSource in DataTypedSources)
			{
				typedSource.EndLoadData();
				List<IDbConverter> converters = AddIn.DataModel.GetConverters(typedSource.DataType.Name);
				converterCalls.AddRange(converters.Select(dbConverter => new ConverterCall
				{
					TypedSource = typedSource,
					Converter = dbConverter
				}));
			}
			converterCalls.InsertionSort();
			foreach (ConverterCall converterCall in converterCalls)
			{
				converterCall.Convert();
			}
		}

		/// <summary>
		/// Класс-хэлпер для сохранения типизированного источника данных при вызове нескольких конвертеров
		/// </summary>
		private class ConverterCall : IComparable<ConverterCall>
		{
			/// <summary>
			/// Типизированный источник данных
			/// </summary>
			public DataTypedSource TypedSource { get; set; }

			/// <summary>
			/// <see cref="IDbConverter"/>
			/// </summary>
			public IDbConverter Converter { get; set; }

			/// <summary>
			/// Сравнивает вызовы по уровню приоритета конвертера
			/// </summary>
			public int CompareTo(ConverterCall other)
			{
				// Ascending by PriorityLevel; a lower level runs earlier.
				return Converter.PriorityLevel.CompareTo(other.Converter.PriorityLevel);
			}

			/// <summary>
			/// Вызывает конвертер для его поля
			/// </summary>
			public void Convert()
			{
				// Each converter's changes are accepted on its typed source straight after it
				// runs.
				Converter.Convert(TypedSource);
				TypedSource.AcceptChanges();
			}
		}

		/// <summary>
		/// Заполняет таблицу
		/// </summary>
		/// <param name="tableName">Имя таблицы</param>
		/// <param name="selectString">Строка для заполнения</param>
		private DbDataAdapter FillTable(string tableName, string selectString)
		{
			// Fills the table and returns its adapter. Only tables created during this load are
			// retried; failures on other tables are dropped without a log.
			DbDataAdapter adapter = DbConnection.CreateDbDataAdapter(selectString);
			int waitCounter = 0;
			int maxWait = 10000;
			var success = true;
			do
			{
				if (!success)
				{
					// Waits 200 ms between attempts. The loop gives up when the counter exceeds
					// 10000, that is after 10002 attempts and about 10001 × 0.2 s, roughly 33
					// minutes, and then logs the last exception.
					Thread.Sleep(200);
				}
				success = true;

				Exception exception = null;
				try
				{
					adapter.Fill(DataSet, tableName);
				}
				catch (Exception ex)
				{
					if (_createdTables.Contains(tableName))
					{
						success = false;
					}
					exception = ex;
				}
				if (!success)
				{
					if (waitCounter > maxWait)
					{
						success = true;
						ExceptionLogger.Log(exception);
					}
				}
				waitCounter++;
			} while (!success);
			return adapter;
		} // FillTable

		#endregion

		#region Расширенный интерфейс IDataSource

		#region Свойства

		IDataDomain IDataSource.DataDomain
		{
			// Null when the parent is not a DataDomain.
			get { return Parent as IDataDomain; }
		}

		public DataDomain DataDomain
		{
			get { return Parent as DataDomain; }
		}

		/// <summary>
		/// Послед. элементов-объектов 
		/// </summary>
		IDataTypedSourceCollection IDataSource.DataTypedSources
		{
			// Throws NullReferenceException when Children is not a DataTypedSourceCollection.
			get { return (Children as IDataTypedSourceCollection) ?? throw new NullReferenceException(); }
		}

		/// <summary>
		/// Коллекция типизированных источников данных
		/// </summary>
		public DataTypedSourceCollection DataTypedSources
		{
			get { return (Children as DataTypedSourceCollection) ?? throw new NullReferenceException(); }
		}

		/// <summary>
		/// Модель данных
		/// </summary>
		IDataAssembly IDataSource.DataAssembly
		{
			get { return _dataAssembly; }
		}

		/// <summary>
		/// Модель данных
		/// </summary>
		public DataAssembly DataAssembly
		{
			get { return _dataAssembly as DataAssembly; }
		}

		#endregion

		#region Методы

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public void SaveObject<T>(T objectToSave, int id, bool saveDependentObjects = true) where T : class
		{
			// Every typed source whose type accepts T receives the save, not just the first.
			foreach (DataTypedSource dts in DataTypedSources)
			{
				if (dts.DataType.IsTypeAssignableFrom(typeof(T)))
				{
					dts.SaveObject(objectToSave, id, saveDependentObjects);
				}
			}
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public T LoadObject<T>(int id, bool isNewInstance) where T : class
		{
			// Returns the first object with the given id among sources whose type accepts T, or
			// null.
			foreach (IDataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!(dataTypedSource as IExportable).DataType.IsTypeAssignableFrom(typeof(T)))
				{
					continue;
				}

				foreach (DataObject dataObject in dataTypedSource.DataObjects.OfType<DataObject>())
				{
					if (dataObject.Id == id)
					{
						return dataObject.LoadObject<T>(isNewInstance);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public object LoadObject(Type type, int id, bool isDbCash)
		{
			foreach (IDataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!(dataTypedSource as IExportable).DataType.IsTypeAssignableFrom(type))
				{
					continue;
				}
				foreach (IDataObject dataObject in dataTypedSource.DataObjects)
				{
					if (dataObject.Id == id)
					{
						return dataObject.LoadValue(isDbCash);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public bool LoadObject(Object obj, int id, bool isDbCash)
		{
			// Fills the given instance from the first object whose id matches and reports whether
			// one was found.
			foreach (DataTypedSource typedSource in DataTypedSources)
			{
				if (!typedSource.DataType.IsTypeAssignableFrom(obj.GetType()))
				{
					continue;
				}
				foreach (DataObject dataObject in typedSource.DataObjects)
				{
					if (dataObject.Id != id)
					{
						continue;
					}
					dataObject.LoadObject(obj, isDbCash);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public void LoadTypedSource<T>(ICollection<T> collectionToLoad) where T : class
		{
			// Loads only the first source whose type is T or derived from it, then stops; sources
			// of other subtypes are skipped.
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!typeof(T).IsAssignableFrom(dataTypedSource.DataType.Type))
				{
					continue;
				}

				foreach (DataObject dataObject in dataTypedSource.DataObjects)
				{
					T obj = dataObject.LoadObject<T>(true);
					collectionToLoad.Add(obj);
				}
				return;
			}
		} // LoadTypedSource

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public T[] LoadTypedSource<T>() where T : class
		{
			// Returns null when no source matches and an empty array when the matching source has
			// no objects.
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!typeof(T).IsAssignableFrom(dataTypedSource.DataType.Type))
				{
					continue;
				}

				var data = new T[dataTypedSource.DataObjects.Count];
				var index = 0;

				foreach (DataObject dataObject in dataTypedSource.DataObjects)
				{
					data[index] = dataObject.LoadObject<T>(true);
					index++;
				}

				return data;
			}

			return null;
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public T[] Select<T>(string filter, string sort) where T : class
		{
			// Loads the tables first; filter and sort use DataTable.Select syntax, and each
			// matching row becomes a new instance loaded by its int id.
			LoadTables();

			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!typeof(T).IsAssignableFrom(dataTypedSource.DataType.Type))
				{
					continue;
				}

				DataRow[] rows = dataTypedSource.DataTable.Select(filter, sort);
				var tables = new T[rows.Length];
				var index = 0;
				foreach (
					DataRow dataRow in
						rows)
				{
					tables[index] = dataTypedSource.DataType.CreateInstance() as T;
					dataTypedSource.LoadObject(tables[index], (int)dataRow["id"], true);
					index++;
				}
				return tables;
			}
			return null;
		}

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public T[] Select<T>(Predicate<T> predicate) where T : class
		{
			// Loads the tables first and tests the predicate against a LoadObject copy of each
			// object, with isNewInstance false.
			LoadTables();
			foreach (
				DataTypedSource dataTypedSource in DataTypedSources)
			{
				if (!typeof(T).IsAssignableFrom(dataTypedSource.DataType.Type))
				{
					continue;
				}

				var selected = new List<T>(dataTypedSource.DataObjects.Count);
				foreach (DataObject dataObject in dataTypedSource.DataObjects)
				{
					T obj = dataObject.LoadObject<T>(false);
					if (predicate(obj))
					{
						selected.Add(obj);
					}
				}
				return selected.ToArray();
			}
			return null;
		} // Select(Predicate<T> predicate)

		/// <summary>
		/// Для работы с БД напрямую
		/// </summary>
		public T[] Select<T>(IDataFilter filter) where T : class
		{
			// Converts the filter into the DataTable expression and sort text of the string
			// overload.
			return Select<T>(filter.GetFilter(), filter.GetSortOrder());
		}

		#region Административные

		private DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter adapter)
		{
			return DbConnection.CreateDbCommandBuilder(adapter);
		}

		/// <summary>
		/// Информация изменений в таблице InformationTable
		/// </summary>
		private void InformationTableAcceptChanges()
		{
			// Does nothing when the SQL table or the adapter is missing, for example before a file
			// is opened, so property setters then change only the in-memory row.
			if (!ContainsSqlTable(InformationTableName))
			{
				return;
			}
			if (_informationTableAdapter == null)
			{
				return;
			}

			try
			{
				// A broken source first tries to reopen and skips the write when that fails.
				if (IsBroken && !ReopenConnection())
				{
					return;
				}

				// The command builder derives update commands from the adapter's select, quoting
				// names in brackets.
				DbCommandBuilder cb = CreateDbCommandBuilder(_informationTableAdapter);
				cb.QuotePrefix = "[";
				cb.QuoteSuffix = "]";
				_informationTableAdapter.Update(DataSet.Tables[InformationTableName]);
			}
			catch (Exception)
			{
				// Any write failure marks the source broken and warns the user; the value stays
				// only in memory.
				IsBroken = true;
				string msg =
					string.Format(
						LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary
							.РедактированиеБазы_0_Невозможно_ВозможноОтсутствуетФайлБазыДанных), Path);
				_messageBox.Show(msg, PlatformLocalizationDictionary.ОшибкаВоВремяРаботыПриложения);
			}
		}

		private bool ContainsSqlTable(string tableName)
		{
			// Checks the open connection first, so a closed source answers false without the
			// catalog being used.
			return DbConnection.IsOpened() && CeCatalog.Tables.Any(t => t.Name == tableName);
		}

		#endregion

		/// <summary>
		/// <see cref="IDataSource.AcceptChanges"/>
		/// </summary>
		public void AcceptChanges()
		{
			// Writes the information row first, then lets each typed source accept its changes.
			InformationTableAcceptChanges();

			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				dataTypedSource.AcceptChanges();
			}
		} // AcceptChanges

		/// <summary>
		/// Выбирает данные определённого типа из источника
		/// </summary>
		public IDataObject UserSelect<T>(string filter) where T : class
		{
			return UserSelect(typeof(T), filter);
		}

		public IDataObject UserSelect(Type type, string filter, int dbId = -1)
		{
			return UserSelect(type, filter, TreeState.Loaded, dbId);
		}

		/// <summary>
		/// The filter text is turned into a data-field filter for the given type; a type without a
		/// matching source gives no window and a null result.
		/// </summary>
		public IDataObject UserSelect(Type type, string filter, TreeState state, int dbId = -1)
		{
			using (DataBaseWindow dlg = CreateUserSelectDlg(new[] { type }, state))
			{
				if (dlg != null)
				{
					if (!string.IsNullOrEmpty(filter))
					{
						var typeFilter = DataFieldFilterBuilder.GetFilter(type, filter);
						dlg.DataFilter = typeFilter.DataFilter();
					}
					return UserSelect(dlg, dbId);
				}
				return null;
			}
		}

		public IDataObject UserSelect<T>(int dbId = -1) where T : class
		{
			return UserSelect<T>(TreeState.Loaded, dbId);
		}

		public IDataObject UserSelect(Type type, int dbId = -1)
		{
			// When the window returns nothing but an id was given, the object with that id in the
			// source for the type is returned.
			IDataObject dataObject = UserSelect(new[] { type }, type, dbId);
			if (dataObject != null)
			{
				return dataObject;
			}
			if (dbId == -1)
			{
				return null;
			}
			return DataTypedSources[type].GetDataObject(dbId);
		}

		public IDataObject UserSelect(Type[] types)
		{
			return UserSelect(types, TreeState.Loaded, -1);
		}

		public IDataObject UserSelect(Type[] types, Type dbIdType, int dbId)
		{
			// The id is used only when its type is among the requested types; otherwise the window
			// opens without a preselection.
			if (dbIdType == null || !types.Contains(dbIdType))
			{
				return UserSelect(types, TreeState.Loaded, -1);
			}

			LastSelectedTypedSource = DataTypedSources[dbIdType];
			return UserSelect(types, TreeState.Loaded, dbId);
		}

		public IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, int dbId = -1)
		{
			return UserSelect(types, null, predicate, TreeState.Loaded, null, null, dbId);
		}

		public IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, TreeState state,
			NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
		{
			// Unlike the other overloads, this one requires a non-null delegate for new filtered
			// objects.
			Guard.ThrowIf.Argument.IsNull(types, nameof(types));
			Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
			Guard.ThrowIf.Argument.IsNull(newFiltredObjectDelegate, nameof(newFiltredObjectDelegate));

			return UserSelect(types, null, predicate, state, newFiltredObjectDelegate, null, dbId);
		}

		public IDataObject UserSelect<T>(Predicate<T> predicate) where T : class
		{
			return UserSelect(predicate, TreeState.Loaded);
		}

		public IDataObject UserSelect<T>(Predicate<T> predicate,
			NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class
		{
			return UserSelect(predicate, null, TreeState.Loaded, newFiltredObjectDelegate, dbId);
		}

		public IDataObject UserSelect<T>(Predicate<T> predicate,
			UserSelectOptions options,
			NewFiltredObjectDelegate newFiltredObjectDelegate,
			Type dbIdType, int dbId = -1) where T : class
		{
			if (dbIdType != null)
			{
				LastSelectedTypedSource = DataTypedSources[dbIdType];
			}
			return UserSelect(predicate, options, TreeState.Loaded, newFiltredObjectDelegate, dbId);
		}

		/// <summary>
		/// <see cref="IDataSource.UserSelect(TreeState)"/> 
		/// </summary>
		public IDataObject UserSelect(TreeState state = TreeState.Loaded)
		{
			// Opens a window over every data type with the registered context-menu managers. It
			// bypasses CreateUserSelectDlg, so no filter state is remembered.
			var dataObjectMenuManager = new DataBaseContextMenuManagerComposite(
				CwPlatform.ResolveNotNull<IReadOnlyList<IDataBaseContextMenuManager>>());
			using (var dlg = new DataBaseWindow
			{
				Text = _dataBaseFromTitle,
				TreeState = state,
				TreeContextMenuManager = dataObjectMenuManager
			})
			{
				return UserSelect(dlg);
			}
		}

		public IDataObject UserSelect<T>(TreeState state, int dbId = -1) where T : class
		{
			return UserSelect(typeof(T), state, dbId);
		}

		public IDataObject UserSelect(Type type, TreeState state, int dbId = -1)
		{
			return UserSelect(new[] { type }, state, dbId);
		}

		public IDataObject UserSelect<T>(Predicate<T> predicate, UserSelectOptions options,
			TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class
		{
			IDataObject dataObject = null;
			NewFiltredObject = newFiltredObjectDelegate;
			// DefaultCheckBoxState is passed inverted as the initial weak-filter state. Items that
			// are not data objects, and objects of other types, always pass; objects of T are
			// tested on a loaded copy.
			using (DataBaseWindow dlg = CreateUserSelectDlg(new[] { typeof(T) }, state,
				!(options?.DefaultCheckBoxState ?? false)))
			{
				if (dlg != null)
				{
					if (predicate != null)
					{
						dlg.DataFilter = new PredicateFilter<IItem>(options?.CanSelectFiltredItem ?? false, item =>
						{
						    var dataObjectItem = item as IDataObject;
						    return dataObjectItem == null ||
						           !typeof(T).IsAssignableFrom(dataObjectItem.DataType.Type) ||
						           predicate(dataObjectItem.LoadObject<T>(false));
						}, options != null ? options.FilterText : string.Empty);
					}

					dataObject = UserSelect(dlg, dbId);
				}
				return dataObject;
			}
		}


		public IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state) where T : class
		{
			// Null options mean filtered items cannot be selected and the filter caption is empty.
			return UserSelect(predicate, null, state, null);
		}

		/// <summary>
		/// Вызов UserSelect по коллекции и по типу коллекции
		/// </summary>
		public IDataObject UserSelect(UserSelectPredicate predicate, int dbId = -1)
		{
			return UserSelect(predicate, TreeState.Loaded, dbId);
		}

		public IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, int dbId = -1)
		{
			return UserSelect(null, predicate, state, dbId);
		}

		public IDataObject UserSelect(Type type, UserSelectPredicate predicate, int dbId = -1)
		{
			return UserSelect(type, predicate, TreeState.Loaded, dbId);
		}

		public IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, int dbId = -1)
		{
			// A null type becomes an empty type array further down, so the window then lists every
			// data type.
			return UserSelect(type, null, predicate, state, null, dbId);
		}

		public IDataObject UserSelect(UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate,
			int dbId = -1)
		{
			return UserSelect(predicate, TreeState.Loaded, newFiltredObjectDelegate, dbId);
		}

		public IDataObject UserSelect(UserSelectPredicate predicate, UserSelectOptions options,
			NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
		{
			// As the generic overload: the options give the filter's caption and check box, and
			// items that are not data objects always pass.
			NewFiltredObject = newFiltredObjectDelegate;
			// An empty type array opens a window over every data type.
			using (DataBaseWindow dlg = CreateUserSelectDlg(new Type[] { }, TreeState.Loaded,
				!(options?.DefaultCheckBoxState ?? false)))
			{
				if (dlg == null)
					return null;
				if (predicate != null)
				{
					dlg.DataFilter = new PredicateFilter<IItem>(options?.CanSelectFiltredItem ?? false, item =>
					{
						var dataObjectItem = item as IDataObject;
						return dataObjectItem == null || predicate(dataObjectItem.Object);
					}, options != null ? options.FilterText : string.Empty);
				}
				return UserSelect(dlg, dbId);
			}
		}

		public IDataObject UserSelect(UserSelectPredicate predicate, TreeState state,
			NewFiltredObjectDelegate newFiltredObjectDelegate,
			int dbId = -1)
		{
			// Empty types with no database filter; the object predicate sees each data object's
			// Object.
			return UserSelect(new Type[] { }, null, predicate, state, newFiltredObjectDelegate, null, dbId);
		}

		public IDataObject UserSelect(Type type, string dbFilter, UserSelectPredicate predicate,
			NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
		{
			return UserSelect(type, dbFilter, predicate, TreeState.Loaded, newFiltredObjectDelegate, dbId);
		}

		public IDataObject UserSelect(Type type, string dbFilter, UserSelectPredicate predicate, TreeState state,
			NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
		{
			// With a type, dbFilter becomes a data-field filter for it; without one, dbFilter is
			// dropped.
			if (type == null)
			{
				return UserSelect(new Type[] { }, null, predicate, state, newFiltredObjectDelegate, null, dbId);
			}
			return UserSelect(new[] { type }, dbFilter, predicate, state, newFiltredObjectDelegate, null, dbId);
		}

		public IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state,
			NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId = -1)
		{
			if (type == null)
			{
				return UserSelect(new Type[] { }, null, predicate, state, newFiltredObjectDelegate, commonPredicate, dbId);
			}
			return UserSelect(new[] { type }, null, predicate, state, newFiltredObjectDelegate, commonPredicate, dbId);
		}

		private IDataObject UserSelect(Type[] types, string dbFilter, UserSelectPredicate objectPredicate, TreeState state,
			NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate predicate, int dbId = -1)
		{
			// Core of the predicate overloads: it combines an optional data-field filter with an
			// object predicate and a predicate over all items, all into one filter.
			NewFiltredObject = newFiltredObjectDelegate;
			using (DataBaseWindow dlg = CreateUserSelectDlg(types, state, false))
			{
				if (dlg != null)
				{
					var multiFilter = new MultiPredicateFilter<IItem>();

					if (!string.IsNullOrEmpty(dbFilter))
					{
						// The database filter is built for the first type; the callers that pass
						// an empty type array pass no database filter.
						multiFilter = DataFieldFilterBuilder.GetFilter(types[0], dbFilter).DataFilter();
					}

					if (objectPredicate != null)
					{
						// Non-data-object items pass the object predicate, but the predicate added
						// next sees every item, data objects or not.
						multiFilter.MultiFilter.Add(new PredicateFilter<IItem>(false, item =>
						{
							var dataObjectItem = item as IDataObject;
							return dataObjectItem == null || 
								objectPredicate(dataObjectItem.Object);
						}, string.Empty));
					}

					if (predicate != null)
					{
						multiFilter.MultiFilter.Add(new PredicateFilter<IItem>(false,
							item =>
							{
								var dataObjectItem = item as IItem;
								return predicate(dataObjectItem);
							},
							string.Empty));
					}

					dlg.DataFilter = multiFilter;
					return UserSelect(dlg, dbId);
				}
				return null;
			}
		}

		/// <summary>
		/// Set by the overloads that take a delegate, before their window is shown, and left set
		/// after it closes.
		/// </summary>
		public NewFiltredObjectDelegate NewFiltredObject { get; set; }

		public IDataObject UserSelect(Type[] types, TreeState state, int dbId = -1)
		{
			using (DataBaseWindow dlg = CreateUserSelectDlg(types, state))
			{
				return dlg != null ? UserSelect(dlg, dbId) : null;
			}
		}

		/// <summary>
		/// Создаёт форму, необходимую для UserSelect
		/// </summary>
		/// <param name="type">Если <c>null</c> - ишем во всех, если определённый тип тогда толко типы и наследники</param>
		/// <param name="state">Уровень загрузки базы данных</param>
		/// <param name="defUseFilters">Какие типы фильтров будут подгружены при первом запуске </param>
		private DataBaseWindow CreateUserSelectDlg(Type[] type, TreeState state, bool defUseFilters = false)
		{
			DataBaseWindow dlg = null;
			// No types, or an empty array, gives a window over every data type.
			if (type == null || type.Length == 0)
			{
				dlg = new DataBaseWindow
				{
					Text = _dataBaseFromTitle
				};
			}
			else
			{
				var dataTypes = new List<IItemType>();
				for (var i = 0; i < type.Length; i++)
				{
					foreach (DataTypedSource dataTypeSource in DataTypedSources)
					{
						if (type[i] == null)
						{
							continue;
						}

						// A source matches when its type and the requested type are related either
						// way. Example: asking for a base type lists its derived types' sources,
						// and asking for a derived type also lists the base type's source.
						if (!type[i].IsAssignableFrom(dataTypeSource.DataType.Type) &&
							!dataTypeSource.DataType.Type.IsAssignableFrom(type[i]))
						{
							continue;
						}

						dataTypes.Add(dataTypeSource.DataType);
					}
				}
				// No matching source leaves the dialog null, and the callers then return null.
				if (dataTypes.Count > 0)
				{
					dlg = new DataBaseWindow(dataTypes.ToArray())
					{
						Text = _dataBaseFromTitle,
						TreeState = state
					};
				}
			}

			if (dlg != null)
			{
				dlg.TreeState = state;
				dlg.CloseOnDblClick = true;
				if (type?.Length > 0)
				{
					bool b;
					// The weak-filter state remembered for the first type wins over the default.
					if (_filterState.TryGetValue(type[0], out b))
					{
						dlg.IsUseWeakFilters = b;
					}
					else
					{
						dlg.IsUseWeakFilters = defUseFilters;
					}
					dlg.Closing += (s, e) =>
					{
						_filterState[type[0]] = dlg.IsUseWeakFilters;
					};
				}
			}
			return dlg;
		} // CreateUserSelectDlg

		private IDataObject UserSelect(DataBaseWindow dlg, int dbId = -1)
		{
			// Shows the window and returns its first selected object. An object from another
			// source is exported into this one first, and cancelling returns null.
			System.Windows.Threading.Dispatcher dispatcher = dlg.Dispatcher;
			Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));

			var onNumberOfDataBasesChange = new NotifyCollectionChangedEventHandler(
				(sender, e) =>
				{
					// The refresh is run on the window's dispatcher so the window's source list is
					// changed on its own thread.
					dispatcher.Invoke(new Action(() => { dlg.DataSources = UserSelectDataSources; }));
				});

			bool tempDbIsUnload = DataSourceUnloadSettings.IsUnloadEnabled;
			try
			{
				// Unloading of data sources is switched off while the modal window is open, and
				// the finally block restores the previous setting.
				DataSourceUnloadSettings.IsUnloadEnabled = false;
				AddIn.DataBase.AllSources.CollectionChanged += onNumberOfDataBasesChange;

				dlg.SelectedDbId = dbId;
				dlg.DataSources = UserSelectDataSources;

				_windowCommandsCallbackService.PushWindow(dlg);
				if (dlg.ShowDialogOnOwner(_dialogStack) == true)
				{
					IDataObject dataObject = dlg.SelectedDataObjects.FirstOrDefault();
					if (dataObject == null)
					{
						return null;
					}

					if (dataObject.DataSource == this)
					{
						return dataObject;
					}
					return ExportSelectedObject(dataObject);
				}
				return null;
			}
			finally
			{
				DataSourceUnloadSettings.IsUnloadEnabled = tempDbIsUnload;
				// Unsubscribing and popping the window in finally keeps the global source list and
				// the window stack balanced even when showing throws.
				AddIn.DataBase.AllSources.CollectionChanged -= onNumberOfDataBasesChange;
				_windowCommandsCallbackService.PopWindow();
			}
		} // UserSelect

		/// <summary>
		/// Для работы UserSelect
		/// </summary>
		private ObservableCollection<IDataBaseInfo> UserSelectDataSources
		{
			get
			{
				ObservableCollection<IDataBaseInfo> observableCollection;
				var wrapper = CwPlatform.ResolveNotNull<IGlbDbLoader>().GetDataBaseWrapper(this);
				// When this file is in the global source list, all sources are shown with this
				// source's wrapper first; otherwise only this source is shown.
				if (AddIn.DataBase.AllSources.Any(w => w.DbFile == Path))
				{
					observableCollection = new ObservableCollection<IDataBaseInfo>(AddIn.DataBase.AllSources);
					observableCollection.Remove(wrapper);
					observableCollection.Insert(0, wrapper);
				}
				else
				{
					observableCollection = new ObservableCollection<IDataBaseInfo>
					{
						new DataBaseInfoRecord(this, false)
					};
				}
				return observableCollection;
			}
		} // UserSelectDataSources

		/// <summary>
		/// Экспортирует дочерние элементы и добавляет информацию о конвертации и добавлении
		/// </summary>
		public IDataObject ExportSelectedObject(IDataObject dataObject)
		{
			// A null object or one already in this source is returned as is; others are copied in
			// by DataBaseExporter, and the first exported object, or null, is returned.
			if (dataObject == null || dataObject.DataSource == this)
			{
				return dataObject;
			}
			var exporter = new DataBaseExporter(new IExportable[] { dataObject }, this);
			exporter.Export(true);
			return exporter.Exported.FirstOrDefault();
		} // ExportSelectedObject

		IDataSource IDataSourceProvider.DataSource
		{
			get { return this; }
		}

		bool IDataSourceProvider.IsDataSource
		{
			get { return true; }
		}

		/// <summary>
		/// <see cref="IDataSource.IsUpdatable"/>
		/// </summary>
		public bool IsUpdatable
		{
			// A nesting counter: false increments it, and true decrements it without going below
			// zero. Delayed tables are written when a true brings it to zero. Example: false,
			// false, true leaves 1 with no write, and the next true reaches 0 and writes.
			get { return _updateStarted == 0; }
			set
			{
				if (!value)
				{
					_updateStarted++;
				}
				else
				{
					if (_updateStarted > 0)
					{
						_updateStarted--;
					}
				}
				if (_updateStarted != 0)
				{
					return;
				}

				if (value)
				{
					UpdateDelayedTables();
				}
			}
		}

		/// <summary>
		/// <see cref="IDataSource.IsExist"/>
		/// </summary>
		public bool IsExist
		{
			// Checks the file on disk on each call.
			get { return File.Exists(Path); }
		}

		/// <summary>
		/// Признак недоступности источника данных
		/// </summary>
		public bool IsBroken { get; set; }

		/// <summary>
		/// Обновляет отложенные на обновление таблицы
		/// </summary>
		private void UpdateDelayedTables()
		{
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				dataTypedSource.UpdateDelayedTables();
			}
		}

		/// <summary>
		/// <see cref="IDataSource.LastSelectedTypedSource"/>
		/// </summary>
		public IDataTypedSource LastSelectedTypedSource { get; set; }

		/// <summary>
		/// <see cref="IDataSource.GetTableName(Type)"/>
		/// </summary>
		public string GetTableName(Type type)
		{
			IDataTypedSource dataTypedSource = GetDataTypedSource(type);
			// An empty string means no typed source matches the type.
			return dataTypedSource == null ? string.Empty : dataTypedSource.Name;
		} // GetTableName

		/// <summary>
		/// <see cref="IDataSource.GetTableText(Type)"/>
		/// </summary>
		public string GetTableText(Type type)
		{
			IDataTypedSource dataTypedSource = GetDataTypedSource(type);
			return dataTypedSource == null ? string.Empty : dataTypedSource.Text;
		} // GetTableText

		/// <summary>
		/// Получить типизированный источник данных по его типу
		/// </summary>
		public IDataTypedSource GetDataTypedSource(Type type)
		{
			foreach (
				DataTypedSource dataTypedSource in DataTypedSources)
			{
				// Returns the first source whose type is the given type or one of its bases, in
				// sorted child order. Example: a Base source listed before a Derived source
				// answers for Derived as well.
				if (dataTypedSource.DataType.Type.IsAssignableFrom(type))
				{
					return dataTypedSource;
				}
			}
			return null;
		} // GetDataTypedSource

		/// <summary>
		/// Данные загружены
		/// </summary>
		internal bool IsTablesLoaded { get; set; }

		/// <summary>
		/// <see cref="IDataSource.SetDatabaseFormTitle(string)"/>
		/// </summary>
		public void SetDatabaseFormTitle(string text)
		{
			// Applies to the select windows created after this call.
			_dataBaseFromTitle = text;
		}

		/// <summary>
		/// <see cref="IDataSource.SetDefaultDatabaseFormTitle"/>
		/// </summary>
		public void SetDefaultDatabaseFormTitle()
		{
			_dataBaseFromTitle = LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.БазаДанных);
		}

		/// <summary>
		/// тип базы данных - xml или Sql
		/// </summary>
		public DataBaseType DataBaseType { get; set; }

		/// <summary>
		/// Метод прекращает обработку событий через UpdateItem для объектов всех дочерних типов-объектов, а так же прекращает их отображение в окне.
		/// под парным названием EndUpdateTypedSources
		/// </summary>
		public void BeginUpdateTypedSources()
		{
			// Paired with EndUpdateTypedSources; each pair moves the IsUpdatable counter up and
			// back down.
			IsUpdatable = false;
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				dataTypedSource.DataObjects.BeginUpdate();
			}
		}

		/// <summary>
		/// Метод возобновляет обработку событий через UpdateItem для объектов всех дочерних типов-объектов, а так же возобновляет их отображение в окне
		/// под парным названием BeginUpdateTypedSources
		/// </summary>
		public void EndUpdateTypedSources()
		{
			// The counter is lowered first, so delayed tables may be written before the object
			// lists resume updating.
			IsUpdatable = true;
			foreach (DataTypedSource dataTypedSource in DataTypedSources)
			{
				dataTypedSource.DataObjects.EndUpdate();
			}
		}

		/// <summary>
		/// <see cref="IDbSource.ContainsSqlColumn"/>
		/// </summary>
		public bool ContainsSqlColumn(string fieldName, string tableName)
		{
			// Names are compared exactly and case-sensitively against the cached catalog.
			foreach (CeTable t in CeCatalog.Tables)
			{
				if (t.Name != tableName)
				{
					continue;
				}

				foreach (CeColumn column in t.Columns)
				{
					if (column.Name == fieldName)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// <see cref="IDbSource.RemoveSqlColumn"/>
		/// </summary>
		public void RemoveSqlColumn(string columnName, string tableName)
		{
			// Drops the column from each catalog table with that name, then rebuilds the typed
			// source's adapter commands so they no longer name it; a name without a typed source
			// skips the rebuild.
			Guard.ThrowIf.Argument.IsNull(tableName, "tableName");
			Guard.ThrowIf.Argument.IsNull(columnName, "columnName");

			foreach (CeTable t in CeCatalog.Tables)
			{
				if (t.Name != tableName)
				{
					continue;
				}
				t.RemoveColumn(columnName, DbConnection);
			}
			DataTypedSources[tableName]?.RebuildAdapterCommands();
		}


		/// <summary>
		/// <see cref="IDbSource.GetSqlValue"/>
		/// </summary>
		public object GetSqlValue(string fieldName, string tableName, int id)
		{
			// Returns null for a missing column, no matching row, a DBNull value or any error; the
			// int id goes straight into the command text, and only the first row is read.
			if (!ContainsSqlColumn(fieldName, tableName))
			{
				return null;
			}
			try
			{
				object result = null;
				using (
					DbCommand selectCommand =
						CreateDbCommand($"SELECT [{fieldName}] FROM [{tableName}] Where [Id] = {id}",
							DbConnection))
				{
					using (DbDataReader dr = selectCommand.ExecuteReader())
					{
						try
						{
							if (dr.Read())
							{
								result = dr[0] == DBNull.Value ? null : dr[0];
							}
						}
						finally
						{
							dr.Close();
						}
					}
				}
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var menuItems = base.GetMenuItems(isReadOnly);

			// Read-only use gets the base items unchanged.
			if (isReadOnly)
			{
				return menuItems;
			}

			// Resolve can return null, and then no item is added; the item is also left out when
			// the service cannot assign graphic to this source.
			var assignGraphic = CwPlatform.Resolve<IDbSourceAutoAssignGraphic>();
			if (assignGraphic == null || !assignGraphic.CanAssignGraphic(this))
			{
				return menuItems;
			}

			var assignGraphicMenuItem = new ContextMenuCommandItem(
				"_defGraphic", LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.FillMissingGraphic), 
				Prisarix.Platform.Images.DBGraphic);
			assignGraphicMenuItem.ClickDelegate = (MenuItemClickEventArgs eventArgs) =>
			{
				// The item runs the assignment with true as its second argument and reports the
				// counts.
				ShowAssignGraphicResult(assignGraphic.AssignGraphic(this, true));
			};

			menuItems.Add(assignGraphicMenuItem);

			return menuItems;
		}

		private void ShowAssignGraphicResult(DbAutoAssignGraphicResult result)
		{
			string caption = LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.FillingMissingGraphic);

			// A failure to open the default graphic database is reported on its own, and no counts
			// are shown.
			if (result.Status == DbAutoAssignGraphicStatus.OpenDefaultDbFileError)
			{
				_messageBox.Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.FailedToOpenDefaultGraphicDatabase_),
					caption,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
				return;
			}

			// Example: 10 missing and 7 assigned give 3 failed and the first message. 5 missing
			// and 5 assigned give the second. 0 missing gives the third, and 4 missing with 0
			// assigned gives the last.
			int assignGraphicFailedCount = result.MissingGraphicCount - result.AssignedGraphicCount;
			string message;

			if (result.AssignedGraphicCount > 0 && assignGraphicFailedCount > 0)
			{
				message = string.Format(
					LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.FieldsFilled__0__FailedToFindGraphicForFields__1_),
					result.AssignedGraphicCount,
					assignGraphicFailedCount);
			}
			else if (result.AssignedGraphicCount > 0)
			{
				message = string.Format(
					LocalizationManagerExtension.GetLocalizedString(
						DataBaseLocalizationDictionary.GraphicAssigned_NumberOfFilledFields__0_),
					result.AssignedGraphicCount);
			}
			else if (result.MissingGraphicCount == 0)
			{
				message = LocalizationManagerExtension.GetLocalizedString(
					DataBaseLocalizationDictionary.NoChanges_ObjectsAlreadyHaveGraphic_);
			}
			else
			{
				message = LocalizationManagerExtension.GetLocalizedString(
					DataBaseLocalizationDictionary.NoChanges_NoSuitableTemplateFoundForMissingGraphic_);
			}

			_messageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		#endregion

		#endregion
	} // DataSource

	#endregion
} // Prisarix.Data
