/*
 * Imports spreadsheet rows into one typed data source. The first row names the fields, and each
 * row from index 2 onward becomes a new data object unless a matching object already exists. The
 * public Import resets state and checks there are at least three rows. Prepare then maps header
 * columns to writable parent and primitive fields, and the per-row loop runs under a synchronous
 * progress bar with the object list's updates batched. Each row must pass ExistParents and
 * ExistObject before an object is created; primitive values are set first and parent links second.
 * Every outcome goes to Log, which ShowLog and GetLog expose afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Design;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
	internal sealed class ExcelImporter : IExcelImporter
	{
		/// <summary>
		/// Holds entries for bad cells, missing parents, conflicts, unknown failures and added
		/// rows. It is cleared at the start of each public Import, so it only reflects the latest
		/// run.
		/// </summary>
		private ImportExportLog Log { get; } = new();

		private IReadOnlyList<IRow> _rows;

		private readonly IDataTypedSource _typedSource;

		/// <summary>
		/// Column index of the primitive field flagged Main; that column's cell text labels the log
		/// entries for a row. If several columns are Main, the last one in header order wins.
		/// </summary>
		private int _mainField;

		/// <summary>
		/// Maps a column index to its parent-relation field; Prepare fills it from the header row.
		/// </summary>
		private readonly Dictionary<int, DataFieldParent> _parentFields = new();

		/// <summary>
		/// Maps a column index to its primitive field; Prepare fills it, and its keys are the only
		/// cells read as values from each data row.
		/// </summary>
		private readonly Dictionary<int, DataFieldPrimitive> _primitiveFields = new();

		/// <summary>
		/// Both arguments are required, but the rows stored here are replaced by the rows passed to
		/// the public Import.
		/// </summary>
		public ExcelImporter(DataTypedSource dataTypedSource, IReadOnlyList<IRow> rows)
		{
			Guard.ThrowIf.Argument.IsNull(rows);
			Guard.ThrowIf.Argument.IsNull(dataTypedSource);

			_typedSource = dataTypedSource;
			_rows = rows;
		}

		/// <summary>
		/// Clears the log and both column maps from a previous run; otherwise Dictionary.Add in
		/// Prepare would throw on a repeated column index.
		/// </summary>
		private void Init()
		{
			Log.Clear();
			_parentFields.Clear();
			_primitiveFields.Clear();
		}

		/// <summary>
		/// Classifies each header column by the field whose name it holds: read-only fields are
		/// skipped, parent fields are tried before primitive ones, and a header matching neither is
		/// left out of both maps, so its cells are ignored. For example, headers [Name, Owner,
		/// Note] with Owner a relation field give primitive keys {0, 2} and parent key {1}.
		/// </summary>
		private void Prepare()
		{
			for (var i = 0; i < _rows[0].Columns.Count; i++)
			{
				var field = _typedSource.DataType.DataFields[_rows[0].Columns[i]];

				if (field != null && field.IsReadOnly)
				{
					continue;
				}

				if (_typedSource.DataType.DataFieldsParent[_rows[0].Columns[i]] is DataFieldParent dataField)
				{
					_parentFields.Add(i, dataField);
				}
				else if (_typedSource.DataType.DataFieldsPrimitive[_rows[0].Columns[i]] is DataFieldPrimitive dataFieldPrimitive)
				{
					_primitiveFields.Add(i, dataFieldPrimitive);

					if (dataFieldPrimitive.Main)
					{
						_mainField = i;
					}
				}
			}
		}

		/// <summary>
		/// Turns rows from index 2 onward into objects, so rows 0 and 1 never become objects; each
		/// row is handled on its own, so a failure drops only that row.
		/// </summary>
		private void Import(IProgressState state)
		{
			for (var i = 2; i < _rows.Count; i++)
			{
				try
				{
					// Turned off for each row and restored in the outer finally, even when a check
					// below skips the row with continue.
					_typedSource.DataSource.IsUpdatable = false;

					// ExistParents has already logged every unresolvable parent of the row, so the
					// whole row is skipped.
					if (!ExistParents(_rows[i].Columns, i))
					{
						continue;
					}

					// A row that matches an existing object on every mapped column is logged as a
					// conflict and not added.
					if (ExistObject(_rows[i].Columns, i))
					{
						continue;
					}

					// The object is created and committed before its fields are filled, which is
					// why each failure path below has to remove it again.
					var dataObject = _typedSource.AddNewDataObject();
					_typedSource.AcceptChanges();

					try
					{
						var error = false;

						// Every primitive column is tried even after one fails, so each bad cell
						// gets its own log entry.
						foreach (var j in _primitiveFields.Keys)
						{
							try
							{
								// An empty cell takes the field's default only when the field
								// defines one; otherwise the empty string is passed to
								// SetStringValue.
								if (string.IsNullOrEmpty(_rows[i].Columns[j]) && _primitiveFields[j].HasDefaulValue)
								{
									_primitiveFields[j].SetValue(dataObject, _primitiveFields[j].DefaultValue);
									continue;
								}

								// A false return and an exception are both logged as wrong data,
								// with the row index i and the column index j.
								if (!_primitiveFields[j].SetStringValue(dataObject, _rows[i].Columns[j]))
								{
									Log.AddEntry(ImportExportErrorCode.WrongData, _rows[i].Columns[_mainField],
										string.Format(
											LocalizationManagerExtension.GetLocalizedString(
												DataBaseLocalizationDictionary.Поле__0___НеВерныйФорматДанных_значение___1____Строка__2__Столбец__3__),
											_primitiveFields[j].Text, _rows[i].Columns[j], i, j));
									error = true;
								}
							}
							catch
							{
								Log.AddEntry(ImportExportErrorCode.WrongData, _rows[i].Columns[_mainField],
									string.Format(
										LocalizationManagerExtension.GetLocalizedString(
											DataBaseLocalizationDictionary.Поле__0___НеВерныйФорматДанных_значение___1____Строка__2__Столбец__3__),
										_primitiveFields[j].Text, _rows[i].Columns[j], i, j));
								error = true;
							}
						}

						// A row with any bad primitive value is rolled back before any parent link
						// is touched.
						if (error)
						{
							_typedSource.RemoveDataObject(dataObject);
							_typedSource.AcceptChanges();
							continue;
						}

						foreach (var j in _parentFields.Keys)
						{
							// Parents are matched by display text: the first object whose Text
							// equals the cell is used.
							var parentTypedSource = (DataTypedSource)_typedSource.DataSource.DataTypedSources[_parentFields[j].RelationType];

							DataObject parentDataObject = null;

							foreach (var subItem in parentTypedSource.DataObjects)
							{
								if (subItem.Text == _rows[i].Columns[j])
								{
									parentDataObject = subItem;
									break;
								}
							}

							// A missing parent is created with the cell text only when the cell is
							// non-empty and the type service says this type needs building;
							// otherwise the link is set to null.
							if (parentDataObject is null && !string.IsNullOrEmpty(_rows[i].Columns[j]) && AddIn.TypeService.IsNeedBuildDataObject(parentTypedSource.DataType.Type))
							{
								parentDataObject = parentTypedSource.AddNewDataObject();
								parentTypedSource.AcceptChanges();

								parentDataObject.Text = _rows[i].Columns[j];
								parentTypedSource.AcceptChanges();
							}

							_parentFields[j].SetParentData(dataObject, parentDataObject);
						}

						// Saves and commits the object, then logs success under the new object's
						// Text.
						dataObject.SaveObject(dataObject.Object);
						_typedSource.AcceptChanges();

						Log.AddEntry(ImportExportErrorCode.Ok, dataObject.Text,
							string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Добавлен__Строка__0___),
								i));
					}
					catch
					{
						// The Contains check keeps the rollback from removing an object that an
						// earlier step already removed.
						if (_typedSource.DataObjects.Contains(dataObject))
						{
							_typedSource.RemoveDataObject(dataObject);
							_typedSource.AcceptChanges();
						}

						Log.AddEntry(ImportExportErrorCode.WrongData,
							string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НеИзвестнаяОшибка_Строка_0_),
								i));
					}
					finally
					{
						// Reached only for rows that got as far as creating an object; rows
						// skipped by the two checks above leave the progress value unchanged.
						state.ProgressValue = i;
					}
				}
				finally
				{
					_typedSource.DataSource.IsUpdatable = true;
				}
			}
		}

		/// <summary>
		/// The rows argument replaces the stored rows. Three rows are the minimum: the header, row
		/// 1 (which is passed over) and at least one data row. With fewer, a format error is logged
		/// and nothing is imported.
		/// </summary>
		public void Import(IItemType itemType, IReadOnlyList<IRow> rows)
		{
			_rows = rows;
			Init();

			if (_rows.Count < 3)
			{
				Log.AddEntry(ImportExportErrorCode.WrongData, LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НеверныйФорматДанных_Кол_воСтрокДолжноБытьБольшеТрех_));
				return;
			}

			Prepare();

			// The maximum is the full row count, while the values reported run from 2 to Count -
			// 1.
			var pb = ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
			{
				HeaderText = String.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Импортирование__0_), _typedSource.Text),
				ProgressMaximum = _rows.Count
			});

			// BeginUpdate and EndUpdate bracket the whole run. EndUpdate still runs if the
			// progress run throws, and such exceptions are swallowed by the empty catch.
			_typedSource.DataObjects.BeginUpdate();

			try
			{
				pb.Start(Import);
			}
			catch
			{
				// ignored
			}
			finally
			{
				_typedSource.DataObjects.EndUpdate();
			}
		}

		/// <summary>
		/// Имеется ли данный объект.
		/// </summary>
		private bool ExistObject(List<string> list, int rowNumber)
		{
			// Scans every existing object for each row, comparing all mapped primitive and parent
			// columns. If no columns are mapped, both checks pass for the first object.
			foreach (var item in _typedSource.DataObjects)
			{
				if (CheckPrimitiveFields(list, item) && CheckParentFields(list, item))
				{
					// The conflict entry is labelled with the existing object's Text, not with the
					// row's main cell.
					Log.AddEntry(ImportExportErrorCode.Conflict, item.Text,
						string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Существует__Строка__0___),
							rowNumber));
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Проверяет существует ли такой уже родительский объект.
		/// </summary>
		private bool CheckParentFields(List<string> list, IDataObject dataObject)
		{
			foreach (var index in _parentFields.Keys)
			{
				// A null link never matches, not even against an empty cell.
				var parentObj = _parentFields[index].GetParentData(dataObject);

				if (parentObj is null || parentObj.Text != list[index])
				{
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Проверяет существует ли такие же примитивные поля.
		/// </summary>
		private bool CheckPrimitiveFields(List<string> list, IDataObject dataObject)
		{
			foreach (var index in _primitiveFields.Keys)
			{
				var value = _primitiveFields[index].GetValue(dataObject);

				if (_primitiveFields[index].PropertyType.IsEnum)
				{
					if (EnumManager.GetStringValue(_primitiveFields[index].PropertyType,
						Enum.ToObject(_primitiveFields[index].PropertyType, value)) != list[index])
					{
						return false;
					}
				}
				else if (_primitiveFields[index].PropertyType == typeof(bool))
				{
					if (new BoolConverter().ConvertToString(value) != list[index])
					{
						return false;
					}
				}
				else if (_primitiveFields[index].PropertyType == typeof(double))
				{
					if (!Converter.ToDouble(value.ToString()).EqualsWithEpsilon(Converter.ToDouble(list[index])))
					{
						return false;
					}
				}
				else if (_primitiveFields[index].PropertyType == typeof(int))
				{
					if (Converter.ToInt(value.ToString()) != Converter.ToInt(list[index]))
					{
						return false;
					}
				}
				else
				{
					if (Converter.ToString(value) != list[index])
					{
						return false;
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Проверяет существуют ли родительские объекты.
		/// </summary>
		private bool ExistParents(List<string> list, int rowNumber)
		{
			// Keeps checking after a failure so that each bad parent column is logged; empty cells
			// are not checked at all.
			var result = true;

			foreach (var i in _parentFields.Keys)
			{
				if (!string.IsNullOrEmpty(list[i]))
				{
					var dataTypedSource = (DataTypedSource)_typedSource.DataSource.DataTypedSources[_parentFields[i].RelationType];

					if (dataTypedSource is null)
					{
						Log.AddEntry(ImportExportErrorCode.WrongData, list[_mainField],
							string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Поле__0___НеНайденаТаблица_Строка__1__Столбец__2__),
								_parentFields[i].Text, rowNumber, i));
						result = false;

						continue;
					}

					var parenObj = dataTypedSource.DataObjects.FirstOrDefault<IDataObject>(t => t.Text == list[i]);

					// A missing parent is an error only for types the type service does not build
					// on demand; the others are created later by Import.
					if (parenObj is null && !AddIn.TypeService.IsNeedBuildDataObject(dataTypedSource.DataType.Type))
					{
						Log.AddEntry(ImportExportErrorCode.WrongData, list[_mainField],
							string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Поле__0___НеНайденЭлемент__1__ВТаблице__2____Строка__3__Столбец__4__),
								_parentFields[i].Text, list[i], dataTypedSource.Text, rowNumber, i));
						result = false;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Opens a modeless, centered window listing several logs; ShowLog does the same for this
		/// importer's latest Log.
		/// </summary>
		internal static void ShowLogs(List<ImportExportLog> logs)
		{
			var form = new ExcelImporterLogForm { StartPosition = FormStartPosition.CenterScreen };
			form.SetLogs(logs);
			form.Show();
			form.Activate();
		}

		public void ShowLog()
		{
			var form = new ExcelImporterLogForm { StartPosition = FormStartPosition.CenterScreen };
			form.SetLog(Log);
			form.Show();
			form.Activate();
		}

		/// <summary>
		/// Returns the live log object itself, which the next Import clears.
		/// </summary>
		public IImportExportLog GetLog()
		{
			return Log;
		}
	}
}
