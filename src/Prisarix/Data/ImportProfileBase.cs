/*
 * Holds an import profile for one item type: the sheet's columns, one mapping per importable
 * property with its import strategy, and XML persistence of those mappings. EditProfile drives the
 * flow. It reads rows through the importer, builds columns and mappings with AddRowsAndStrategies,
 * applies a saved profile if the file exists, and shows the configuration window. If the window is
 * confirmed and data is present, it hands the rows back to the importer. Save and
 * LoadImportProfile write and read the same layout, one element per mapping named after its data
 * field, while Export turns items into a header row plus one row per item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Prisarix.Collections;
using Prisarix.Platform.Wrapper;
using Prisarix.Utils.Collections;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
	/// <inheritdoc/>
	public abstract class ImportProfileBase : IImportProfileBase
	{
		/// <summary>
		/// Типданных.
		/// </summary>
		public readonly IItemType ItemType;
		
		/// <summary>
		/// Begins with ExcelColumn.Empty, the choice meaning no column. Sheet columns follow in
		/// sheet order, and columns named only in a loaded profile are appended with index -1.
		/// </summary>
		public List<ExcelColumn> Columns { get; } = new();

		public bool IgnoreNonConflicted { get; set; } = true;

		private readonly SortedObservableCoollection<ColumnDataFieldImportProfile> _columnMappings;

		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="itemType">Типданных.</param>
		/// <param name="importer">Excel Импортер.</param>
		protected ImportProfileBase(IItemType itemType, AdvancedExcelImporter importer)
		{
			Guard.ThrowIf.Argument.IsNull(importer);
			Guard.ThrowIf.Argument.IsNull(itemType);

			ItemType = itemType;
			Importer = importer;

			// Added first, so the empty choice exists before any rows are read.
			Columns.Add(ExcelColumn.Empty);
			// Keeps mappings ordered by the item type's category order, and within one category by
			// the mapping's own CompareTo.
			_columnMappings = new SortedObservableCoollection<ColumnDataFieldImportProfile>((a, b) =>
			{
				var res = ItemType.CategoryComparison(a.Category, b.Category);
				if (res == 0)
				{
					return a.CompareTo(b);
				}
				return res;
			});
		}

		/// <summary>
		/// ПутьФайлу excel.
		/// </summary>
		public string ExcelFilePath { get; set; }

		/// <summary>
		/// Excel Импортер.
		/// </summary>
		private AdvancedExcelImporter Importer { get; }

		/// <summary>
		/// Метод для получения данных и создании стратегии для импорта.
		/// </summary>
		/// <param name="rows">Коллекция строк excel файла.</param>
		protected internal void AddRowsAndStrategies(IList<IRow> rows)
		{
			// The wait cursor is restored when the using block ends, also on exceptions.
			using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
			{
				if (rows != null && rows.Any())
				{
					// Row 0 supplies column names and positions; each column collects its cells
					// from row 1 onward.
					for (var i = 0; i < rows[0].Columns.Count; i++)
					{
						var column = new ExcelColumn(rows[0].Columns[i], i);
						Columns.Add(column);
						for (var j = 1; j < rows.Count; j++)
						{
							column.AddValue(rows[j].Columns[i]);
						}
					}
				}

				// Only properties that pass IsImported and have a property type get a mapping.
				foreach (var dataField in ItemType.ItemPropertes.Where(IsImported))
				{
					var type = dataField.PropertyType;

					if (type is null)
					{
						continue;
					}

					var columnMapping = new ColumnDataFieldImportProfile(dataField.Text, dataField.Name, dataField.Category, type, dataField.PropertyOrder, this);

					// A CustomExcelImportStrategyAttribute overrides the type's default strategy.
					// Its type is created through a parameterless constructor, and a type that
					// isn't an IColumnImportStrategy yields null, leaving the mapping without a
					// strategy.
					var customStrategy = dataField.GetCustomAttributes<CustomExcelImportStrategyAttribute>(true).FirstOrDefault();

					var strategy = customStrategy is not null
						? Activator.CreateInstance(customStrategy.ExcelImportStrategy) as IColumnImportStrategy
						: StrategiesResolverCreator.GetStrategiesResolver(type).GetDefaultColumnStrategyByType(columnMapping, this);

					strategy?.InitializeStrategy(columnMapping, this);

					columnMapping.ImportStrategy = strategy;

					AddColumnMapping(columnMapping);
				}
			}
		}

		/// <summary>
		/// Определяет надо ли импортировать поле.
		/// </summary>
		public static bool IsImported(IItemProperty field)
		{
			Guard.ThrowIf.Argument.IsNull(field);

			// A property is imported only when it is exported to Excel, visible in the application
			// and not marked with IgnoreInImportAttribute.
			return field.ExportToExcel && field.IsApplicationVisible && field.GetCustomAttributes<IgnoreInImportAttribute>(true).Length == 0;
		}
		
		/// <summary>
		/// Показать окно профиля настроект.
		/// </summary>
		private bool? ShowConfigurationWindow()
		{
			// Returns the dialog result; EditProfile imports only when it is true.
			return new ImportProfileWindow(this).ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
		}

		/// <summary>
		/// Находит ли профиль в режиме шаблона.
		/// </summary>
		public bool OnlyEditTemplateMode { get; set; }

		/// <summary>
		/// Получить коллекцию соответствия колонок.
		/// </summary>
		public IEnumerable<ColumnDataFieldImportProfile> ColumnMappings => _columnMappings;

		/// <summary>
		/// Получить путь к профилю импорта.
		/// </summary>
		internal string Path { get; set; }

		/// <summary>
		/// Существует ли путь к профилю импорта.
		/// </summary>
		public bool IsPersistent => !string.IsNullOrWhiteSpace(Path);

		/// <summary>
		/// Метод для добавления соответствия поля колонке.
		/// </summary>
		public void AddColumnMapping(ColumnDataFieldImportProfile columnDataFieldImportProfile)
		{
			_columnMappings.Add(columnDataFieldImportProfile);
		}

		/// <summary>
		/// Метод для импортирования данных.
		/// </summary>
		public abstract void Import(IEnumerable<IRow> rows);

		/// <summary>
		/// Метод для сохранения профиля импорта.
		/// </summary>
		public bool Save()
		{
			// A profile without a path writes nothing and still reports success; a writer that
			// can't be created reports false.
			if (!IsPersistent)
			{
				return true;
			}

			using var writer = XmlWriterWrapper.Create(Path);

			if (writer is null)
			{
				return false;
			}

			// The layout is ExcelDatabaseMapping, then ColumnMappings, then one element per
			// mapping holding IsKey, IsInImport and ExcelColumn attributes and a Strategy child.
			writer.WriteStartDocument();

			writer.WriteStartElement("ExcelDatabaseMapping");

			WriteColumnMappings(writer);

			writer.WriteEndElement();

			writer.WriteEndDocument();

			return true;
		}

		/// <summary>
		/// Метод ищет все совпадения по колонкам и автоматически назначает их полям данных.
		/// </summary>
		public void AutoSet()
		{
			// Works on a copy so that a column claimed by one mapping can't go to another in the
			// same pass; mappings that already have a column are left alone. For example, with a
			// header Price, the first unset mapping whose DataField or Text is Price takes it, and
			// a later mapping matching Price stays unset.
			var excelColumns = new List<ExcelColumn>(Columns);

			foreach (var columnMapping in ColumnMappings)
			{
				if (columnMapping.Column == ExcelColumn.Empty)
				{
					var column = excelColumns.FirstOrDefault(c =>
						c.Column == columnMapping.DataField || c.Column == columnMapping.Text);

					if (column is not null)
					{
						excelColumns.Remove(column);
						columnMapping.Column = column;
					}
				}
			}
		}

		/// <summary>
		/// Записывает список соответствия полей.
		/// </summary>
		private void WriteColumnMappings(XmlWriter writer)
		{
			writer.WriteStartElement("ColumnMappings");

			foreach (var columnMapping in ColumnMappings)
			{
				// The element name is the DataField, which LoadImportProfile uses to find it
				// again.
				writer.WriteStartElement(columnMapping.DataField);

				// Bools are written as True or False, which bool.TryParse reads back on load.
				writer.WriteAttributeString("IsKey", columnMapping.IsKey.ToString());

				writer.WriteAttributeString("IsInImport", columnMapping.IsInImport.ToString());

				if (columnMapping.Column is not null)
				{
					writer.WriteAttributeString("ExcelColumn", columnMapping.Column.Column);
				}

				SaveStrategy(writer, columnMapping.ImportStrategy);

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Записывает стратегию соответствия поля в профиль.
		/// </summary>
		private void SaveStrategy(XmlWriter writer, IColumnImportStrategy strategy)
		{
			try
			{
				// Stores the strategy's short type name as StrategyId, which LoadStrategyToColumn
				// maps back to a type through the resolver for the mapping's data type. Any
				// exception is shown in a message box, and writing continues.
				var serializer = new Serializer<IColumnImportStrategy>();

				var attribute = new Dictionary<string, string>
				{
					{ "StrategyId", strategy.GetType().Name }
				};

				serializer.WriteComplexValue(writer, strategy, "Strategy", attribute);
			}
			catch(Exception)
			{
				CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НеУдалосьСохранитьСтратегию));
			}
		}

		public void EditProfile(string path)
		{
			// Order matters: the path and the importer's profile are set before rows are read, and
			// columns and default strategies exist before a saved profile is applied over them.
			Path = path;

			Importer.ImportProfile = this;
			var rows = Importer.GetExcelRows();

			AddRowsAndStrategies(rows);

			// With no rows, the profile is only edited as a template.
			OnlyEditTemplateMode = rows.Count == 0;

			if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
			{
				LoadImportProfile(path, this);
			}

			// An import needs more than the header row, so rows.Count must exceed 1.
			if (ShowConfigurationWindow() == true && rows.Count > 1)
			{
				Importer.ImportInner(rows);
			}
		}

		public static bool LoadImportProfile(string path, ImportProfileBase profile)
		{
			if (profile is null)
			{
				return false;
			}

			// Path is set before loading, so it stays set even if the file fails to load.
			profile.Path = path;

			try
			{
				var importProfile = new XmlDocument();

				importProfile.Load(path);

				// Returns false when there is no ColumnMappings element; any exception while
				// loading shows a message box and also returns false.
				var columnMappings = importProfile.DocumentElement!["ColumnMappings"];

				if (columnMappings is not null)
				{
					foreach (var mapping in profile.ColumnMappings)
					{
						// Mappings are matched by an element named after their DataField; mappings
						// without such an element keep their current settings.
						var itemPropertyElement = columnMappings[mapping.DataField];

						if (itemPropertyElement is not null)
						{
							var excelColumnAttr = itemPropertyElement.Attributes["ExcelColumn"];
							var excelColumn = profile.Columns.FirstOrDefault(ec => ec.Column == excelColumnAttr.Value);

							// A saved column missing from the current sheet is added with index
							// -1, so the mapping keeps its column name.
							if (excelColumn is null)
							{
								excelColumn = new ExcelColumn(excelColumnAttr.Value, -1);
								profile.Columns.Add(excelColumn);
							}
							mapping.Column = excelColumn;

							// A missing or unparsable IsKey or IsInImport attribute leaves the
							// mapping's current value in place.
							var keyAttr = itemPropertyElement.Attributes["IsKey"];
							if (keyAttr is not null && bool.TryParse(keyAttr.Value, out var isKey))
							{
								mapping.IsKey = isKey;
							}

							var isInImportAttr = itemPropertyElement.Attributes["IsInImport"];
							if (isInImportAttr is not null && bool.TryParse(isInImportAttr.Value, out var isInImport))
							{
								mapping.IsInImport = isInImport;
							}

							profile.LoadStrategyToColumn(itemPropertyElement, mapping);
						}
					}

					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НеУдалосьЗагрузитьФайл));
				return false;
			}
		}

		/// <summary>
		/// Загружает стратегию для колонки.
		/// </summary>
		/// <param name="columnElement">Колонка.</param>
		/// <param name="columnDataFieldMapping">Профиль поля.</param>
		private void LoadStrategyToColumn(XmlElement columnElement, ColumnDataFieldImportProfile columnDataFieldMapping)
		{
			// Keeps the existing strategy when there is no Strategy element, no StrategyId, or no
			// strategy type of that name for the data type. A deserialized strategy is initialized
			// before it replaces the current one.
			try
			{
				var el = columnElement["Strategy"];

				var attr = el?.Attributes["StrategyId"];

				if (attr is null)
				{
					return;
				}

				var type = StrategiesResolverCreator.GetStrategiesResolver(columnDataFieldMapping.DataType).GetStrategyTypeByName(attr.Value);

				if (type is null)
				{
					return;
				}

				var serializer = new Serializer<IColumnImportStrategy>();

				if (serializer.ReadComplexValue(el, type) is IColumnImportStrategy strategy)
				{
					strategy.InitializeStrategy(columnDataFieldMapping, this);
					columnDataFieldMapping.ImportStrategy = strategy;
				}
			}
			catch (Exception)
			{
				CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НеУдалосьЗагрузитьСтратегию));
			}
		}

		public List<IRow> Export(IEnumerable<IItem> data)
		{
			// The first row is the header. Each included mapping, ordered by PropertyOrder, adds
			// its mapped column name, or its Text when mapped to the empty column. CreateRow uses
			// the same filter and order so that cells line up under the header.
			var ret = new List<IRow>();

			var row = new Row();
			ret.Add(row);
			foreach (var columnMapping in ColumnMappings.Where(cm => cm.IsInImport).OrderBy(cm => cm.PropertyOrder))
			{
				if (columnMapping.Column == ExcelColumn.Empty)
				{
					row.Cells.Add(new Cell(columnMapping.@Text));
				}
				else
				{
					row.Cells.Add(new Cell(columnMapping.Column.Column));
				}
			}

			ret.AddRange(data.Select(CreateRow));

			return ret;
		}

		private Row CreateRow(IItem item)
		{
			var row = new Row();
			foreach (var columnMapping in ColumnMappings.Where(cm => cm.IsInImport).OrderBy(cm => cm.PropertyOrder))
			{
				// The property is found by a Name equal to DataField; a mapping with no such
				// property adds no cell.
				var itemProperty = ItemType.ItemPropertes.FirstOrDefault(prp => prp.Name == columnMapping.DataField);

				if (itemProperty != null)
				{
					var itemValue = itemProperty.GetPropertyValue(item);

					var value = columnMapping.ConvertBack(itemValue);

					// ConvertBack may already return text; otherwise the property converts the
					// value to its string form.
					var strValue = value as string ?? itemProperty.ConvertToStringValue(value);

					// int and double properties pass true as the cell flag; all others pass false.
					if (itemProperty.PropertyType == typeof(int) || itemProperty.PropertyType == typeof(double))
					{
						row.Cells.Add(new Cell(strValue, true));
					}
					else
					{
						row.Cells.Add(new Cell(strValue, false));
					}
				}
			}

			return row;
		}
	}
}
