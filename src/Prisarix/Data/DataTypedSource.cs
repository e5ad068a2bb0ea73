/*
 * Keeps one typed table of a data source in step in three places: an in-memory DataTable whose
 * rows carry DataObject items, the child item collection shown in the tree, and the database,
 * reached through a DbDataAdapter whose INSERT, UPDATE and DELETE commands are built from the
 * table's columns. DataTable events copy row values into business objects and add or remove items,
 * while collection events insert rows, delete rows and cascade private objects. The _addOperation,
 * _deleteOperation and _dataLoad flags tell these handlers which side started a change. Most edits
 * end in AcceptChanges, which writes at once when the source is updatable and otherwise queues
 * tables and commands for UpdateDelayedTables. Context menus offer adding, import/export, Excel
 * exchange, clearing and custom commands, and deletions are refused for objects that other objects
 * or kit items still reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Prisarix.Controls.UI;
using Prisarix.Data.DataBaseMager;
using Prisarix.Data.DataModel;
using Prisarix.Graphic.UI;
using Prisarix.Kit.ContextMenu;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Data.Localization;
using Prisarix.Data.ExcelImpoter;
using DialogResult = Prisarix.Platform.PlatformIfaces.DialogResult;
using Prisarix.Studio;

namespace Prisarix.Data
{
	/// <summary>
	/// Реализует прокси: включает в себя ИмяТаблицы, типТаблицы и список объектов конкретного типа 
	/// </summary>
	internal sealed class DataTypedSource : ItemComposite, IDataTypedSource
	{
		/// <summary>
		/// Resolved once in the constructor and used only to wrap DataSource for the import/export
		/// command.
		/// </summary>
		private readonly IGlbDbLoader _glbDbLoader;
		private readonly IMessageBox _messageBox;
		/// <summary>
		/// Set to the message of the exception caught when writing a table through its adapter
		/// fails.
		/// </summary>
		private string _lastExceptionMessage;
		
		/// <summary>
		/// A CustomDataTable whose rows are cast to DataObject.CustomDataRow throughout; code that
		/// needs the source's tables loaded first reads it through the DataTable property instead.
		/// </summary>
		private readonly DataTable _dataTable;
		/// <summary>
		/// Static, so the flag is shared by every DataTypedSource. While one table removes an
		/// object, the collection handlers of other tables also see it set, which is how private
		/// objects removed by DestroyPrivateDataObjects get their rows deleted and written.
		/// </summary>
		private static bool _deleteOperation;

		/// <summary>
		/// Builds the tree context menu. While an import is pending, meaning any ImportObjectStatus
		/// object exists, only the continue-import command is returned and nothing comes from the
		/// base class. Otherwise read-only is widened by AddIn.ReadOnlyTables. Items are then added
		/// in order: add element, import/export, Excel import and export, clear table, and finally
		/// a separator followed by any custom commands from DataType.ContextMenu.
		/// </summary>
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			if (LastImportWasNotFinished)
			{
				return ContinueImportCommand();
			}
			
			var contextMenuCommandItems = base.GetMenuItems(isReadOnly);

			isReadOnly = isReadOnly || AddIn.ReadOnlyTables.Contains(Name);
				
            if (!isReadOnly&&!LastImportWasNotFinished)
            {
                // Adding an element first creates the row and the object.
                // DataSource.NewFiltredObject then sees the business object. Next comes the type's
                // optional initializer, created through its parameterless constructor and used
                // only if it implements IDbObjectUserCreateInitializator. SaveObject then writes
                // the possibly changed business object back into the row. Last, the new node is
                // selected.
                var addElementCommand = new ContextMenuCommandItem("_addElement", LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ДобавитьЭлемент), null, null);
                addElementCommand.ClickDelegate +=
                    eventArgs =>
                        {
                            var newObj=AddNewDataObject();
							var bizobj = newObj.Object;
							DataSource.NewFiltredObject?.Invoke(bizobj);

							if (DataType.Initializator != null)
                            {
                                var init = Activator.CreateInstance(DataType.Initializator) as IDbObjectUserCreateInitializator;
                                init?.Init(newObj);
                            }

                            newObj.SaveObject(bizobj);
							
                            if (eventArgs.TreeControl != null)
							{
								eventArgs.TreeControl.SelectedItem = newObj;
                            }
                        };
                addElementCommand.Image = Platform.Images.Add;
                contextMenuCommandItems.Add(addElementCommand);
            }

            // Offered when the table is writable or listed in AddIn.ReadOnlyTables, and only when
            // at least one external source is registered. The click exports from the external
            // sources into this data source, then tries to select a matching object in the tree.
            if ((!isReadOnly || AddIn.ReadOnlyTables.Contains(Name)) && AddIn.DataBase.ExternalSources.Count!=0)
            {
	            var importFromCurrentDb = new ContextMenuCommandItem("_importExport", LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.Импорт_экспорт), null, null)
	            {
		            ClickDelegate = eventArgs =>
	                {
	                    var exportObjects = AddIn.DataBase.ExportFromExternal(
	                        new ObservableCollection<IDataBaseInfo>(new IDataBaseInfo[] { _glbDbLoader.GetDataBaseWrapper(DataSource) }), 
	                        DataType);
                        
	                    // Without a tree control the export still runs; only the selection step is
	                    // skipped.
	                    if (eventArgs.TreeControl == null)
	                    {
		                    return;
	                    }

	                    // Both the source list and each object list are reversed, so the scan
	                    // starts from the last exported object. The first object found in this
	                    // table is selected, and the finded flag then stops the outer loop too.
	                    exportObjects.Reverse();
	                    var finded = false;
	                    foreach (var exportableDataObjects in exportObjects)
	                    {
		                    var lst = new List<IDataObject>(((IExportable)exportableDataObjects).GetExportableDataObjects());
		                    lst.Reverse();
						    foreach (var dataObject in lst)
						    {
							    if (DataObjects.Contains(dataObject as DataObject))
							    {
								    eventArgs.TreeControl.SelectedItem = dataObject;
								    finded = true;
								    break;
							    }
						    }

						    if (!finded)
						    {
							    continue;
						    }
						    break;
	                    }
	                },
		            Image = Prisarix.Data.Images.ImportExport
	            };

	            contextMenuCommandItems.Add(importFromCurrentDb);
            }
            

			// Excel commands appear only when an Excel generator exists. For a writable table,
			// AddIn.Studio decides the variant: with it, the simple import of a file the user
			// picks; without it, the advanced importer plus its profile configurator. Export is
			// added even for read-only tables.
			if (AddIn.ExcelGenerator != null)
	        {
				if (!isReadOnly)
				{
					if (AddIn.Studio != null)
					{
						var importFromExcelSimple = new ContextMenuCommandItem("_importFromExcelSimple",
							LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ИмпортироватьИзXLSX), null, null)
						{
							ClickDelegate = eventArgs => { ImportFromExcelSimple(); },
							Image = Prisarix.Data.Images.ImportFile
						};
						contextMenuCommandItems.Add(importFromExcelSimple);
					}
					else
					{
						var importFromExcelAdvanced = new ContextMenuCommandItem("_importFromExcelAdvanced",
	                        LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ИмпортироватьИзXLSX), null, null)
						{
							ClickDelegate = eventArgs => ImportFromExcelAdvanced(),
							Image = Prisarix.Data.Images.ImportFile
						};

                        contextMenuCommandItems.Add(importFromExcelAdvanced);

                        var importTemplatesConfigurator = new ContextMenuCommandItem("_tuneImportExportProfile",
                            LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НастроитьПрофильИмпорта_экспорта), null, null)
                        {
	                        ClickDelegate = eventArgs => ConfigureImportTemplate(),
	                        Image = Prisarix.Data.Images.ConfigureProfile
                        };

                        contextMenuCommandItems.Add(importTemplatesConfigurator);
					}

				}
	            var exportToExcel = new ContextMenuCommandItem("_exportToExcel", LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ЭкспортироватьВXLSX), null, null)
	            {
		            ClickDelegate = eventArgs => ExportToExcel(),
		            Image = Prisarix.Data.Images.Export
	            };

	            contextMenuCommandItems.Add(exportToExcel);
	        }
			
	        if(!isReadOnly)
	        {
		        var clearTable = new ContextMenuCommandItem("_cleanTable", LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ОчиститьТаблицу), null, null)
		        {
			        ClickDelegate = eventArgs => ClearWithConfirmation(),
			        Image = Platform.Images.Clear
		        };

		        contextMenuCommandItems.Add(clearTable);
            }
	        // Custom items receive every object in the table, not the tree selection; the list is
	        // copied once, when the menu is built.
	        var customContextMenu=DataType.ContextMenu?.GetItems(new List<IDataObject>(DataObjects));
	        if (customContextMenu?.Count > 0)
	        {
		        contextMenuCommandItems.Add(new ContextMenuSeparator());
		        var selectedDataObjects=new List<IDataObject>();
		        selectedDataObjects.AddRange(DataObjects);

		        foreach ( var item in customContextMenu)
		        {
			        var menuItem=new ContextMenuCommandItem(item.AutomationId, item.Text, item.Image, null)
			        {
				        Enabled = item.Enabled,
				        ClickDelegate = eventArgs =>
				        {
					        // IsUpdatable is off while a custom command runs. Any AcceptChanges it
					        // triggers therefore queues tables and SQL commands instead of writing
					        // each one. The finally block turns writing back on even if the
					        // command throws; the queued work waits for UpdateDelayedTables.
					        DataSource.IsUpdatable = false;
							try
							{
								item.Click(selectedDataObjects);
							}
							finally
							{
						        DataSource.IsUpdatable = true;
							}
				        }
			        };
			        contextMenuCommandItems.Add(menuItem);
		        }
	        }
			return contextMenuCommandItems;
		}

		/// <summary>
		/// Used while an earlier advanced Excel import is pending. The menu then holds only this
		/// command, which opens the advanced importer again.
		/// </summary>
		internal List<ContextMenuCommandItem> ContinueImportCommand()
		{
			var contextMenuCommandItems = new List<ContextMenuCommandItem>();

			var importFromExcelAdvanced = new ContextMenuCommandItem("_continueImportFromExcel",
				LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ПродолжитьИмпортИзXLSX), null, null)
			{
				ClickDelegate = eventArgs => ImportFromExcelAdvanced(),
				Image = Prisarix.Data.Images.ImportFile
			};

			contextMenuCommandItems.Add(importFromExcelAdvanced);

			return contextMenuCommandItems;
		}

		

		/// <summary>
		/// Maps adapters to the names of further tables in DataSource.DataSet that belong to this
		/// source. AcceptChanges writes each of them after the main table, skipping entries with an
		/// empty name, and ClearAdapters disposes them.
		/// </summary>
		public IDictionary<DbDataAdapter, string> AdaptersForCollection { get; } = new Dictionary<DbDataAdapter, string>();

		/// <summary>
		/// SQL commands received while the source is not updatable; UpdateDelayedTables executes
		/// and disposes them in insertion order, then clears the list.
		/// </summary>
		private readonly List<DbCommand> _commandsForUpdate=new List<DbCommand>();
		/// <summary>
		/// Rows added between BeginLoadData and EndLoadData; their values are copied into business
		/// objects only when loading ends.
		/// </summary>
		private readonly List<DataObject.CustomDataRow> _rowForUpdate=new List<DataObject.CustomDataRow>();
		/// <summary>
		/// Tables whose write was deferred because the source was not updatable, each with its
		/// adapter. A table is stored only once, however many times it changes before the flush.
		/// </summary>
		private readonly Dictionary<DataTable, DbDataAdapter> _tableForUpdate = new Dictionary<DataTable, DbDataAdapter>();

		/// <summary>
		/// Конструктор. Создает объект DataTable, обработчики событий. Подсоске обработчика событий изменения
		/// DataObjects
		/// </summary>
		public DataTypedSource(DataType dataType)
		{
			// The event handlers are attached only after CreateTable, so building the schema
			// raises no row or column events into this object.
			Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));
			_glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
			_messageBox = CwPlatform.ResolveNotNull<IMessageBox>();

			DataType = dataType;
			Name = DataType.Name;
			Text = DataType.Text;

			_dataTable = new CustomDataTable(DataType, Name);
			CreateTable();

			DataObjects.CollectionChanged+= Children_CollectionChanged;
			_dataTable.RowChanged += OnDataTableRowChanged;
			_dataTable.RowDeleted += ObDataTableRowDeleted;
			_dataTable.ColumnChanged += OnDataTableColumnChanged;
			IsCategorized = true;
		}

		public override IEnumerable<Enum> Images => new List<Enum> {Platform.Images.DataBases};

		/// <summary>
		/// Children are held in a DataObjectCollection tied to this source; the DataObjects
		/// property casts Children back to that type.
		/// </summary>
		protected override IItemCollection<IItem> CreateItemCollection()
		{
			return new DataObjectCollection(this);
		}

		/// <summary>
		/// Возникает при изменении значения ячейки или добавлении/удалении строки в таблице типа
		/// </summary>
		public event EventHandler DataTableChanged;
		
		/// <summary>
		/// Посылает сообщение об изменении таблицы
		/// </summary>
		private void OnDataTableChanged()
		{
			if (DataTableChanged == null)
			{
				return;
			}
			DataTableChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Обработчик события OnColumnChanged. Устанавливает значение в соответствующее свойство класса
		/// </summary>
		private void OnDataTableColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// Keeps the business object in step with a single cell edit. The display text is
			// refreshed first. For live rows, a primitive field with the column's name then copies
			// the cell value into the property, and a parent field with that name resolves the
			// referenced object and stores its business object. Columns with no field, such as id
			// or OrderNumber, change nothing beyond the text. DataTableChanged is raised in every
			// case.
			var tableRow = e.Row as DataObject.CustomDataRow;
			if (tableRow != null)
			{
				tableRow.DataObject.UpdateText();
				// Reading the current values of a deleted row throws in ADO.NET, so for deleted
				// and detached rows only the text is refreshed.
				if (tableRow.RowState == DataRowState.Detached || tableRow.RowState == DataRowState.Deleted)
				{
					return;
				}
				
				var dfPrim = DataType.DataFieldsPrimitive[e.Column.ColumnName] as DataFieldPrimitive;
				if (dfPrim != null)
				{
					dfPrim.SetPropertyValue(tableRow.DataObject.Object, dfPrim.GetValue(tableRow.DataObject));
				}

				var dfParent = DataType.DataFieldsParent[e.Column.ColumnName] as DataFieldParent;
				var parentData = dfParent?.GetParentData(tableRow.DataObject);
				if (parentData != null)
				{
					dfParent.SetPropertyValue(tableRow.DataObject.Object, parentData.Object);
				}
			}
			OnDataTableChanged ();
		}

		/// <summary>
		/// Обработчик события OnRowDeleted. Удаляет соответствующий элемент из объектов контрола
		/// </summary>
		private void ObDataTableRowDeleted(object sender, DataRowChangeEventArgs e)
		{
			// A row deleted directly in the table also removes its item from the collection.
			// RemoveDataObject sets the delete flag, so the collection handler writes the change.
			var tableRow = e.Row as DataObject.CustomDataRow;
			if (tableRow == null)
			{
				throw new Exception("Row can't be null");
			}
			if (DataObjects.Contains(tableRow.DataObject))
			{
				RemoveDataObject(tableRow.DataObject);
			}
			OnDataTableChanged();
		}

		/// <summary>
		/// Counts rows added to this table since it was created. Each added row takes the next
		/// number, so the first add gets 1 and the second gets 2. The value only grows.
		/// </summary>
		private int MaxOrderNumber { get; set; }

		/// <summary>
		/// Обработчик события OnRowChanged. Добавляет или удаляет соответствуйщие объекты в
		/// коллекции объектов контрола
		/// </summary>
		private void OnDataTableRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Commit actions come from AcceptChanges and carry nothing new for the objects, so
			// they raise no events here.
			if (e.Action == DataRowAction.Commit)
			{
				return;
			}

			var tableRow = e.Row as DataObject.CustomDataRow;
			if (tableRow == null)
			{
				throw new Exception("Row can't be null");
			}
			switch (e.Action)
			{
				case DataRowAction.Add:
				{
	                // The object is added to the collection only when it does not already report
	                // this source as its owner, so it is not added a second time.
	                MaxOrderNumber++;
					tableRow.DataObject.OrderNumber = MaxOrderNumber;
					if (tableRow.DataObject.DataTypedSource!= this)
					{
	                    DataObjects.Add(tableRow.DataObject);
	                }
					// Copies the row into the business object, or only queues the row while a bulk
					// load is running.
					UpdateDataObject(tableRow);
					break;
				}
				case DataRowAction.Delete:
				{
					if (DataObjects.Contains(tableRow.DataObject))
					{
						RemoveDataObject(tableRow.DataObject);
					}
					break;
				}
				// After a rollback, a row left deleted or detached loses its item. A row restored
				// to Unchanged gets its item back and has its values copied into the business
				// object again.
				case DataRowAction.Rollback:
				{
					if (tableRow.RowState == DataRowState.Deleted || tableRow.RowState==DataRowState.Detached)
					{
						if (DataObjects.Contains(tableRow.DataObject))
						{
							RemoveDataObject(tableRow.DataObject);
						}
					}
					if (tableRow.RowState == DataRowState.Unchanged)
					{
						if (!DataObjects.Contains(tableRow.DataObject))
						{
							AddDataObject(tableRow.DataObject);
						}
						UpdateDataObject(tableRow);
					}
					break;
				}
				// A value change made while _deleteOperation is set is written at once through
				// AcceptChanges; outside a removal the change waits for a later AcceptChanges.
				case DataRowAction.Change:
				{
					if (_deleteOperation)
					{
						AcceptChanges();
					}
					break;
				}
				// The combined Change|Delete action is matched but has no handling of its own.
				case DataRowAction.Change | DataRowAction.Delete:
				{
					break;
				}
			}	
			OnDataTableChanged();
		}

		/// <summary>
		/// Applies the rows queued during a bulk load in the order they were added, then empties
		/// the queue.
		/// </summary>
		private void Update()
		{
			foreach (var tableRow in _rowForUpdate)
			{
				UpdateDataObject(tableRow);
			}

			_rowForUpdate.Clear();
		}

		/// <summary>
		/// Copies every writable, non-lazy primitive field and every resolvable parent reference
		/// from the row into the business object. IDbObject.IsDbSerialization stays true while the
		/// properties are set, and the finally block resets it even if a setter throws.
		/// </summary>
		private void UpdateDataObject(DataObject.CustomDataRow row)
		{
			// During a bulk load the row is only remembered; EndLoadData later does the copying
			// for all queued rows at once.
			if (_dataLoad)
			{
				_rowForUpdate.Add(row);
				return;
			}

			if (row.RowState == DataRowState.Detached || row.RowState == DataRowState.Deleted)
			{
				return;
			}
			var dbObject = row.DataObject.Object as IDbObject;
			if (dbObject != null)
			{
				dbObject.IsDbSerialization = true;
			}

			try
			{
				row.DataObject.UpdateText();
				foreach (var item in DataType.Children)
				{
					var df = item as DataFieldPrimitive;
					if (df != null && !df.IsReadOnly && !df.IsLazyLoad)
					{
						df.SetPropertyValue(row.DataObject.Object, df.GetValue(row.DataObject));
					}

					var dfRef = item as DataFieldParent;
					var dfParrentData = dfRef?.GetParentData(row.DataObject);
					if (dfParrentData != null)
					{
						dfRef.SetPropertyValue(row.DataObject.Object, dfParrentData.Object);
					}
				}
			}
			finally
			{
				if (dbObject != null)
				{
					dbObject.IsDbSerialization = false;
				}
			}
		}

		/// <summary>
		/// Обработчик события OnCollectionChanged. Установка состояния таблицы при
		/// добавлении или удалении элементов контрола
		/// </summary>
		private void Children_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			// Mirrors collection changes into the table. Add acts only under _addOperation, and
			// Remove and Removed only under _deleteOperation, so other additions and removals of
			// items leave the table untouched. Clear is handled on every call.
			var dataObject = e.Element as DataObject;
			switch (e.Action)
			{
				case ItemCollectionChangeAction.Add:
				{
					// A new object has its row inserted, its private parent objects created and,
					// on updatable sources, Initialize called; then the change is written.
					if (_addOperation)
					{
						OnNewObject(dataObject);
						AcceptChanges();
					}
					break;
				}
				case ItemCollectionChangeAction.Clear:
				{
					// Clear deletes every row whose object has no owning source, then inserts rows
					// for new objects still in the collection and writes the result. Deleting an
					// added row removes it from Rows, so the matching rows are copied to a list
					// before the loop.
					foreach (var row in _dataTable.Rows.Cast<DataObject.CustomDataRow>().Where(
						row => row.DataObject.DataTypedSource == null).ToList())
					{
						row.Delete();
					}

					for (int i = 0; i < DataObjects.Count; i++)
					{
						var newDataObject = DataObjects[i] as DataObject;
						OnNewObject(newDataObject);
					}
					AcceptChanges();
					break;
				}
				case ItemCollectionChangeAction.Remove:
				{
					if (_deleteOperation)
					{
						// The state checks come before DataRow["id"] because reading a deleted
						// row's value throws. The row is deleted only when it is still live and
						// its id is in this table.
						if (dataObject.DataRow != null
							&& dataObject.DataRow.RowState != DataRowState.Deleted
							&& dataObject.DataRow.RowState != DataRowState.Detached
							&& _dataTable.Rows.Contains(dataObject.DataRow["id"]))
						{
							dataObject.DataRow.Delete();
						}
						AcceptChanges();
					}
					break;
				}
				case ItemCollectionChangeAction.Removed:
				{
					if (_deleteOperation)
					{
						// After the item is gone, its private parent and child objects are removed
						// from their own sources. The shared static delete flag lets those
						// sources' handlers delete and write their rows too.
						DestroyPrivateDataObjects(dataObject);
						AcceptChanges();
					}
					break;
				}
				case ItemCollectionChangeAction.Replace:
					break;
			}
		}

		/// <summary>
		/// Only objects flagged IsNew are handled. This Contains check and the one in AddDataObject
		/// let either path insert the row first without it being added twice.
		/// </summary>
		private void OnNewObject(DataObject dataObject)
		{
			if (!dataObject.IsNew)
			{
				return;
			}

			if (!_dataTable.Rows.Contains(dataObject.DataRow["id"]))
			{
				_dataTable.Rows.Add(dataObject.DataRow);
			}

			CreatePrivateDataObjects(dataObject);
			// On updatable sources Initialize runs here. AddNew calls it itself when the source is
			// not updatable, so on that path each new object is initialized once either way.
			if (DataSource.IsUpdatable)
			{
				dataObject.Initialize();
			}
		}

		/// <summary>
		/// For each private parent field, the referenced object must have a source, or Guard
		/// throws. For each private child field, every child is removed from its own source.
		/// </summary>
		private void DestroyPrivateDataObjects(DataObject dataObject)
		{
			foreach (DataFieldParent dataField in dataObject.DataType.DataFieldsParent.Cast<DataFieldParent>())
			{
				if (dataField.IsPrivateRef)
				{
					var bizObj = dataField.GetParentData(dataObject) as DataObject;
					var dataTypedSource = bizObj?.DataTypedSource;
					Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
					dataTypedSource.DataObjects.Remove(bizObj);
				}
			}

			foreach (DataFieldChild dataField in dataObject.DataType.DataFieldsChildren.Cast<DataFieldChild>())
			{
				if (!dataField.IsPrivateRef)
				{
					continue;
				}

				foreach (var privateObj in dataField.GetData(dataObject))
				{
					privateObj.DataTypedSource.DataObjects.Remove(privateObj);
				}
			}
		}


		/// <summary>
		/// Callers passing a DataObject bind to this overload, which checks no links and asks
		/// nothing. It wraps the removal in the delete flag so the collection handlers delete the
		/// row and write the change. Passing an IDataObject reaches the checked overload instead.
		/// </summary>
		public void RemoveDataObject(DataObject dataObject)
		{
			_deleteOperation = true;
			DataObjects.Remove(dataObject);
			_deleteOperation = false;
		}

		/// <summary>
		/// Создает приватные объекты, которые ссылаются на dataObject DataObject
		/// Удаление этих объектов будет управляться данным DataObject
		/// </summary>
		private void CreatePrivateDataObjects(DataObject newDataObject)
		{
			// For each private parent field, a new object is created in the referenced type's
			// source and linked to the new object; then that source writes its changes.
			foreach (DataFieldParent dataField in newDataObject.DataType.DataFieldsParent.Cast<DataFieldParent>())
			{
				if (dataField.IsPrivateRef)
				{
					var newPrivateDataObj = DataSource.GetDataTypedSource(dataField.ReferenceType as IDataType).AddNewDataObject();
					dataField.SetParentData(newDataObject, newPrivateDataObj);
					((DataTypedSource)DataSource.GetDataTypedSource(dataField.ReferenceType as IDataType)).AcceptChanges();
				}
			}
		}

		/// <summary>
		/// Создает таблицу
		/// </summary>
		private void CreateTable()
		{
			// An auto-increment primary key starting at 1, so new rows get ids 1, 2, 3 and so on.
			// AddNewDataObject(int) may overwrite the id. Rows.Find and Rows.Contains depend on
			// this key.
			var colId = new DataColumn("id")
			{
				DataType = typeof (Int32),
				AutoIncrement = true,
				AutoIncrementSeed = 1,
				AutoIncrementStep = 1,
				Unique = true
			};

			_dataTable.Columns.Add(colId);
			_dataTable.PrimaryKey = new[] {colId};

			// Only stored primitive fields get columns; lazy, read-only and dependent fields are
			// left out. String columns take the field's MaxLength, and GetColumnType stores colors
			// as string and images as byte[].
			foreach (IDataFieldPrimitive dataField in DataType.DataFieldsPrimitive)
			{
				if (!dataField.IsLazyLoad && !dataField.IsReadOnly && !dataField.IsDependent)
				{
					var col = new DataColumn(dataField.Name);
					var colType = dataField.GetPropertyType();
					col.DataType = GetColumnType(colType);
					if (colType == typeof(string))
					{
						col.MaxLength = dataField.MaxLength;
					}
					col.DefaultValue = GetDefaultValue(dataField, colType);
					_dataTable.Columns.Add(col);
				}
			}

			foreach (IDataFieldFileReference dataField in DataType.DataFieldsFileReference)
			{
				var col = new DataColumn(dataField.Name)
				{
					DataType = dataField.GetPropertyType()
				};
				_dataTable.Columns.Add(col);
			}

			// A parent field gets an extra integer column named after it with "_index" added (a
			// field named Group gives Group_index), but only when the related type has an ordered
			// child field whose RelationField points back at it. The loop stops at the first child
			// field with the matching RelationField, whether that field is ordered or not.
			foreach (IDataFieldParent dataField in DataType.DataFieldsParent)
			{
				foreach (DataFieldChild childDataField in dataField.RelationType.DataFieldsChildren.Cast<DataFieldChild>())
				{
					if (childDataField.RelationField != dataField.Name)
					{
						continue;
					}
					if (!childDataField.IsOrdered)
					{
						break;
					}
					var colIndexRow=new DataColumn(dataField.Name + "_index")
					{
						DataType = typeof(Int32),
						DefaultValue = DBNull.Value
					};
					_dataTable.Columns.Add(colIndexRow);
					break;
				}
			}

			// Every table ends with three service columns: OrderNumber, CwPCode and InImport.
			// BuildCommands includes all columns, so these are sent to the database as well.
			var colOrdNumber = new DataColumn("OrderNumber")
			{
				DataType = typeof(Int32),
				DefaultValue = 0
			};
			_dataTable.Columns.Add(colOrdNumber);

			var colCwPCode = new DataColumn("CwPCode")
			{
				DataType = typeof(Int32),
				DefaultValue = 0
			};
			_dataTable.Columns.Add(colCwPCode);

            var colInImport = new DataColumn("InImport")
            {
                DataType = typeof(bool),
                DefaultValue = false
            };
            _dataTable.Columns.Add(colInImport);
		}

		/// <summary>
		/// Bool columns default to false and int or double columns to 0; a non-null DefaultValue on
		/// the field overrides both. Example: a double field without DefaultValue gets 0, while a
		/// bool field with DefaultValue true gets true.
		/// </summary>
		internal static object GetDefaultValue(IDataFieldPrimitive dataField, Type colType)
		{
			object defaultValue = null;
			if (colType == typeof (bool))
			{
				defaultValue = false;
			}
			if (colType == typeof (int) || colType == typeof (double))
			{
				defaultValue = 0;
			}
				
			if (dataField.DefaultValue != null)
			{
				defaultValue = dataField.DefaultValue;
			}

			return defaultValue;
		}

		/// <summary>
		/// CwColor is stored as string and ImageSource as byte[]; every other property type is used
		/// as the column type unchanged.
		/// </summary>
		internal static Type GetColumnType(Type colType)
		{
			if (colType == typeof(CwColor))
			{
				return typeof(string);
			}
			if (colType == typeof(ImageSource))
			{
				return typeof(byte[]);
			}
			return colType;
		}

		/// <summary>
		/// Производит запись таблицы и объектов в базу данных 
		/// </summary>
		public void AcceptChanges()
		{
			// Writes the main table through DataAdapter, then each extra table from
			// AdaptersForCollection; errors are logged, not thrown. On updatable sources the
			// in-memory changes are accepted even if writing failed. Otherwise rows keep their
			// pending states, so a later flush by UpdateDelayedTables still sees them.
			try
			{
				if (DataAdapter != null)
				{
					AcceptChanges(DataTable, DataAdapter);
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			finally
			{
				if (DataSource.IsUpdatable)
				{
					DataTable.AcceptChanges();
				}
			}

			try
			{
				// The TryGetValue call reads each name again, and an empty name skips that
				// adapter. A failure stops the remaining adapters and is only logged.
				foreach (var adapter in AdaptersForCollection.Keys)
				{
					string tableName;
					AdaptersForCollection.TryGetValue(adapter, out tableName);
					if (!string.IsNullOrEmpty(tableName))
					{
						var table = DataSource.DataSet.Tables[tableName];
						AcceptChanges(table, adapter);
						if (DataSource.IsUpdatable)
						{
							table.AcceptChanges();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		/// <summary>
		/// Flushes work deferred while DataSource.IsUpdatable was false. Each queued table is
		/// written and accepted, then each queued SQL command is executed and disposed in order. A
		/// DbException from a command is shown to the user and stops the remaining commands. Both
		/// queues are emptied whether or not everything ran. IsUpdatable must be true again by
		/// then: otherwise AcceptChanges(table, adapter) finds each table already queued and writes
		/// nothing.
		/// </summary>
		public void UpdateDelayedTables()
		{
			try
			{
				foreach (var pair in _tableForUpdate)
				{
					AcceptChanges(pair.Key, pair.Value);
					pair.Key.AcceptChanges();

				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
 			try
 			{
				foreach (var command in _commandsForUpdate)
				{
					using (command)
					{
						command.ExecuteNonQuery();
					}
				}
			}
			catch (DbException ex)
			{
				_messageBox.Show(LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ОшибкаВозникшаяВоВремяВыполненияЗапросаКБазе) + "\n" + ex.Message, PlatformLocalizationDictionary.КБазеДанных);
			}
 			catch(Exception e)
			{
				ExceptionLogger.Log(e);
 			}
			_tableForUpdate.Clear();
			_commandsForUpdate.Clear();
		}

		private string GetParamName(string prefix, string columnName)
		{
			return "@" + prefix + "_" + columnName;
		}

		/// <summary>
		/// The provider type comes from GetSqlDbType, which checks the field's property type first
		/// so image fields map to Image.
		/// </summary>
		private DbParameter CreateParameter(string prefix, string columnName, Type columnType, IItemProperty dataFieldPrimitive)
		{
			var paramName = GetParamName(prefix, columnName);
            return DataSource.DbConnection.CreateDbParameter(paramName, GetSqlDbType(columnType, dataFieldPrimitive));
		}

		private DbCommand CreateCommand(string cmdText)
		{
			return DataSource.DbConnection.CreateDbCommand(cmdText);
		}

		/// <summary>
		/// Осуществляет перенос таблицы в базу данных (напрямую через sql-запросы)
		/// </summary>
		/// <param name="table">Таблица, которую переносим в базу данных</param>
		/// <param name="adapter">Адаптер, соответствующий переносимой таблице</param>
		private void AcceptChanges(DataTable table, DbDataAdapter adapter)
		{
			// Writes one table through its adapter. A broken connection is reopened first, and the
			// write is skipped if that fails. A missing database file raises
			// FileNotFoundException, which the catch turns into a message. On updatable sources
			// the commands are built on first use, when UpdateCommand is null, and adapter.Update
			// runs them; otherwise the table is queued. Any failure marks the source broken, so
			// the next call first tries to reopen the connection.
			try
			{
				if (DataSource.IsBroken)
				{
					if (!DataSource.ReopenConnection())
					{
						return;
					}
				}
				else if (!DataSource.IsExist)
				{
					throw new FileNotFoundException();
				}
				if (DataSource.IsBroken && !DataSource.ReopenConnection())
				{
					return;
				}

				if (DataSource.IsUpdatable)
				{
					if (adapter.UpdateCommand == null)
					{
						BuildCommands(table,adapter);
					}
					adapter.Update(table);
				}
				else
				{
					if(!_tableForUpdate.ContainsKey(table))
					_tableForUpdate.Add(table,adapter);
				}
			}
			catch (Exception ex)
			{
				_lastExceptionMessage = ex.Message;
				DataSource.IsBroken = true;
				var message =
					string.Format(
						LocalizationManagerExtension.GetLocalizedString(
							DataBaseLocalizationDictionary.РедактированиеБазы_0_Невозможно_ВозможноОтсутствуетФайлБазыДанных),
						DataSource.Path);
				_messageBox.Show(message, PlatformLocalizationDictionary.КБазеДанных, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Rebuilds the main adapter's commands from the table's current columns, replacing the
		/// commands it had.
		/// </summary>
		public void RebuildAdapterCommands()
		{
			BuildCommands(DataTable, DataAdapter);
		}

		private void BuildCommands(DataTable table, DbDataAdapter adapter)
		{
			var updateCommandCommandText = "UPDATE [" + table.TableName + "] SET ";
			var insertCommandCommandText = "INSERT INTO [" + table.TableName + "] (";
			var insertCommandParamText = String.Empty;
			var deleteCommandCommandText = "DELETE FROM [" + table.TableName + "] WHERE [id] = " +
				GetParamName("p", "id");
			var updateCmdParams = new List<DbParameter>();
			var insertCmdParams = new List<DbParameter>();
			for (int i = 0; i < table.Columns.Count; i++)
			{
				updateCommandCommandText +=
					String.Format("[{0}] = {1}, ", table.Columns[i].ColumnName,
						GetParamName("pu", table.Columns[i].ColumnName));
				insertCommandCommandText += "[" + table.Columns[i].ColumnName + "], ";
				insertCommandParamText += GetParamName("pi", table.Columns[i].ColumnName) + ", ";
				DataFieldPrimitive dataFieldPrimitive = null;
				// Field metadata is looked up through DataSource by table name. For a table with
				// no typed source the field stays null, and the parameter type then comes from the
				// column type alone.
				if (DataSource.DataTypedSources[table.TableName] != null)
				{
					dataFieldPrimitive =
						DataSource.DataTypedSources[table.TableName].DataType.DataFieldsPrimitive[table.Columns[i].ColumnName] as
							DataFieldPrimitive;
				}
				var pu_Column = CreateParameter("pu", table.Columns[i].ColumnName,
					table.Columns[i].DataType, dataFieldPrimitive);
				pu_Column.Direction = ParameterDirection.Input;
				pu_Column.SourceColumn = table.Columns[i].ColumnName;
				pu_Column.SourceVersion = DataRowVersion.Current;
				updateCmdParams.Add(pu_Column);
				var pi_Column = CreateParameter("pi", table.Columns[i].ColumnName,
					table.Columns[i].DataType, dataFieldPrimitive);
				pi_Column.Direction = ParameterDirection.Input;
				pi_Column.SourceColumn = table.Columns[i].ColumnName;
				pi_Column.SourceVersion = DataRowVersion.Current;
				insertCmdParams.Add(pi_Column);
			}
			//Формируем запрос обновления значений
			updateCommandCommandText = updateCommandCommandText.Remove(updateCommandCommandText.Length - 2);
			//Формируем запрос на добавление новых записей
			insertCommandCommandText = insertCommandCommandText.Remove(insertCommandCommandText.Length - 2);
			// Each text ends with ", " after the loop; Remove(Length - 2) cuts those two
			// characters before the closing parts are appended.
			insertCommandParamText = insertCommandParamText.Remove(insertCommandParamText.Length - 2);
			insertCommandCommandText = insertCommandCommandText + ") VALUES (" + insertCommandParamText + ")";
			updateCommandCommandText = updateCommandCommandText + " WHERE [id] = " + GetParamName("p", "id");

			var insertCommand = CreateCommand(insertCommandCommandText);
			insertCommand.Parameters.AddRange(insertCmdParams.ToArray());
			// FirstReturnedRecord lets a record returned by the command update the DataRow after
			// the write.
			insertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
			adapter.InsertCommand = insertCommand;
			
			
			var deleteCommand = CreateCommand(deleteCommandCommandText);
			var p_id1 = CreateParameter("p", "id", typeof (int), null);
			p_id1.Direction = ParameterDirection.Input;
			p_id1.SourceColumn = "id";
			p_id1.SourceVersion = DataRowVersion.Original;
			deleteCommand.Parameters.Add(p_id1);
			deleteCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
			adapter.DeleteCommand = deleteCommand;
			
			var updateCommand = CreateCommand(updateCommandCommandText);
			updateCommand.Parameters.AddRange(updateCmdParams.ToArray());
			var p_id = CreateParameter("p", "id", typeof (int), null);
			p_id.Direction = ParameterDirection.Input;
			p_id.SourceColumn = "id";
			p_id.SourceVersion = DataRowVersion.Original;
			updateCommand.Parameters.Add(p_id);
			updateCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
			adapter.UpdateCommand = updateCommand;
		}

		/// <summary>
		/// The checks run in order and the first match wins, so an ImageSource field maps to Image
		/// even though its column is byte[], which would otherwise map to Binary. Strings map to
		/// NText and enums to Int. Any type not listed here, such as Guid or Single, throws.
		/// </summary>
		private SqlDbType GetSqlDbType(Type type, IItemProperty dataFieldPrimitive)
		{
			if (dataFieldPrimitive != null && dataFieldPrimitive.GetPropertyType() == typeof(ImageSource))
			{
				return SqlDbType.Image;
			}

			if (type == typeof(Int64))
			{
				return SqlDbType.BigInt;
			}
			if (type == typeof(Array) || type == typeof(Byte[]))
			{
				return SqlDbType.Binary;
			}
			if (type == typeof(Boolean))
			{
				return SqlDbType.Bit;
			}
			if (type == typeof(String))
			{
				return SqlDbType.NText;
			}
			if (type == typeof(Decimal))
			{
				return SqlDbType.Decimal;
			}
			if (type == typeof(DateTime))
			{
				return SqlDbType.DateTime;
			}
			if (type == typeof(Double))
			{
				return SqlDbType.Float;
			}
			if (type == typeof(Int32))
			{
				return SqlDbType.Int;
			}
			if (type == typeof(Int16))
			{
				return SqlDbType.SmallInt;
			}
			if (type == typeof(SByte))
			{
				return SqlDbType.TinyInt;
			}
			if (type == typeof(UInt64))
			{
				return SqlDbType.BigInt;
			}
			if (type == typeof(UInt32))
			{
				return SqlDbType.BigInt;
			}
			if (type == typeof(UInt16))
			{
				return SqlDbType.Int;
			}
			if (type == typeof(Byte))
			{
				return SqlDbType.TinyInt;
			}
			if (type.IsEnum)
			{
				return SqlDbType.Int;
			}
			if (type == typeof(ImageSource))
			{
				return SqlDbType.Image;
			}

			throw new Exception("SqlDbType GetSqlDbType(Type type): type unknown");
		}

		IDataObject IDataTypedSource.GetDataObject(int id)
		{
			return GetDataObject(id);
		}

		/// <summary>
		/// Looks up the row by primary key first and returns its object only if that object reports
		/// this source as its owner. Otherwise it scans the collection by Id, which also finds
		/// objects whose row is not in the table. Returns null when nothing matches.
		/// </summary>
		private DataObject GetDataObject(int id)
		{
			var dataRow = _dataTable.Rows.Find(id) as DataObject.CustomDataRow;
			var dataOjbect = dataRow?.DataObject;
			if (dataOjbect != null && dataOjbect.DataTypedSource == this)
			{
				return dataOjbect;
			}

			foreach (DataObject item in DataObjects)
			{
				if (item.Id == id)
				{
					return item;
				}
			}
			return null;
		}

		#region Properties

		IDataSource IDataSourceProvider.DataSource => DataSource;

	    bool IDataSourceProvider.IsDataSource => Parent is DataSource;

	    /// <summary>
	    /// Throws NullReferenceException when the parent is not a DataSource, so members that use
	    /// it need the source attached; IsDataSource can be checked first.
	    /// </summary>
	    public DataSource DataSource => (Parent as DataSource) ?? throw new NullReferenceException();

        IDataObjectCollection IDataTypedSource.DataObjects => DataObjects;

        public DataObjectCollection DataObjects => (Children as DataObjectCollection)
                                                   ?? throw new NullReferenceException();

        /// <summary>
        /// Reading Children first asks the parent DataSource to load its tables, so the collection
        /// fills lazily on first access. CantLoadTablesException is swallowed, and the current
        /// children are returned as they are.
        /// </summary>
        public override IItemCollection<IItem> Children
        {
            get
            {
                try
                {
                    (Parent as DataSource)?.LoadTables();
                }
                catch (CantLoadTablesException)
                {
                }

                return base.Children;
            }
        }

        IDataType IExportable.DataType => DataType ;

        public DataType DataType { get; }
	    #endregion
		
		/// <summary>
		/// Поиск объекта по заданному Id и сохраняет объект в базу данных
		/// </summary>
		/// <param name="objectToSave">Объекта для сохранения</param>
		/// <param name="id">Id сохраняемого объекта</param>
		public void SaveObject(object objectToSave, int id, bool saveDependentObjects=true)
		{
			// Searches linearly by Id and saves through the first match; an unknown id does
			// nothing.
			foreach (IDataObject item in DataObjects)
			{
				if (item.Id == id)
				{
					item.SaveObject(objectToSave, saveDependentObjects);
					break;
				}
			}
		}

		/// <summary>
		/// Поиск объекта по заданному Id и загружает данные объекта из базы данных в задданный объект
		/// </summary>
		/// <param name="objectToLoad">Объект, в который загружаются данные</param>
		/// <param name="id">Id загружаемого объекта</param>
		/// <param name="isDbCash">Флаг указывает способ загрузки lazy-объектов</param>
		public void LoadObject(object objectToLoad, int id, bool isDbCash)
		{
			// Uses the same linear search; when no object has the id, the target object is left
			// unchanged.
			foreach (IDataObject item in DataObjects)
			{
				if (item.Id == id)
				{
					item.LoadObject(objectToLoad, isDbCash);
					break;
				}
			}
		}

		/// <summary>
		/// Выбирает объекты из DataObjects соответствующие условию фильтрации и сортирует их
		/// </summary>
		/// <param name="filter">Условие фильтрации</param>
		/// <param name="sort">Способ сортировки, при пустом значении - сортирует по Id</param>
		/// <returns>Множество объектов соответствующих условию фильтрации</returns>
		public IDataObject[] Select(string filter, string sort)
		{
			// filter and sort use DataTable.Select expression syntax. For each matching row the
			// whole collection is scanned for objects with that id, so the result follows the row
			// order that sort gives.
			DataSource.LoadTables();
			var drs = _dataTable.Select(filter, sort);
			var ids = new List<IDataObject>();
			foreach (DataRow row in drs)
			{
				foreach (IDataObject obj in DataObjects)
				{
					if (obj.Id == (int)row["id"])
					{
						ids.Add(obj);
					}
				}
			}
			return ids.ToArray();
		}

		/// <summary>
		/// Создает новую строку и новый DataObject
		/// </summary>
		private DataObject NewDataObject()
		{
			// The row is created but not added to the table; AddNew adds it. IsNew makes
			// OnNewObject insert the row and create private objects when the object enters the
			// collection.
			DataSource.LoadTables();
			var newObject = ((DataObject.CustomDataRow)_dataTable.NewRow()).DataObject;
			newObject.IsNew = true;
			return newObject;
		}
		

		/// <summary>
		/// Импорт данных из формата excel(xlsx)
		/// </summary>
		private void ImportFromExcelAdvanced()
		{
			// Both advanced-importer entry points pass LastImportWasNotFinished, so the importer
			// knows an ImportObjectStatus object is still present.
			var importer = new AdvancedExcelDataBaseImporter(this, DataType);
			importer.LastImportNotFinished = LastImportWasNotFinished;
			importer.Import();
		}

		private void ConfigureImportTemplate()
		{
			var importer = new AdvancedExcelDataBaseImporter(this, DataType);
			importer.LastImportNotFinished = LastImportWasNotFinished;
			importer.ConfigureTemplates();
		}

	    private void ImportFromExcelSimple()
	    {
	        if (AddIn.ExcelGenerator == null)
	        {
	            return;
	        }

	        // The user picks an .xls or .xlsx file. Cancelling, or a file with no rows, ends
	        // without changes; on this path the import log is shown.
	        var bizObjectsImportFileDialog = new System.Windows.Forms.OpenFileDialog
	        {
	            Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx"
	        };

	        if (bizObjectsImportFileDialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != System.Windows.Forms.DialogResult.OK)
	        {
	            return;
	        }
	        var rows = AddIn.ExcelGenerator.Read(bizObjectsImportFileDialog.FileName);
	        if (rows.Count == 0)
	        {
	            return;
	        }
	        ImportFromExcelSimple(rows, true);
	    }

	    /// <summary>
	    /// An unfinished import is signalled by any object in the ImportObjectStatus typed source.
	    /// While one exists, the menu and ClearWithConfirmation switch to the advanced import.
	    /// </summary>
	    public bool LastImportWasNotFinished
	    {
		    get
		    {
			    var importStatusTable =
				    DataSource.DataTypedSources[typeof(ImportObjectStatus)];
			    if (importStatusTable!= null && importStatusTable.DataObjects.Any())
			    {
				    return true;
			    }

			    return false;
		    }
	    }

	    /// <summary>
	    /// Runs the simple importer over rows already read. The public overload passes showLog
	    /// false and returns the log for the caller to inspect.
	    /// </summary>
	    private IImportExportLog ImportFromExcelSimple(IReadOnlyList<IRow> rows, bool showLog)
	    {
	        var importer = new ExcelImporter(this, rows);
	        importer.Import(DataType, rows);
	        if (showLog)
	        {
	            importer.ShowLog();
	        }
	        return importer.GetLog();
	    }

	    public IImportExportLog ImportFromExcelSimple(List<IRow> rows)
	    {
	        return ImportFromExcelSimple(rows, false);
	    }

	    /// <summary>
		/// Экспорт данных в формате excel(xlsx)
		/// </summary>
		private void ExportToExcel()
		{
			// The export holds the header rows from DataType followed by one row per object in
			// collection order; the overload below exports only the objects it is given.
			if (AddIn.ExcelGenerator == null)
			{
				return;
			}

			var rows = GetExcelRows();
			AddIn.ExcelGenerator.Write(rows, null);
		}

		internal void ExportToExcel(IEnumerable<IDataObject> dataObjects)
		{
			if (AddIn.ExcelGenerator == null)
			{
				return;
			}

			var rows = new List<IRow>();
			rows.AddRange(DataType.GetExcelHeader());
			rows.AddRange(dataObjects.Select(dataObject => dataObject.GetExcelRow()));
			AddIn.ExcelGenerator.Write(rows, null);
		}

		public List<IRow> GetExcelRows()
		{
			var rows = new List<IRow>();
			rows.AddRange(DataType.GetExcelHeader());
			foreach (DataObject dataObject in DataObjects)
			{
				rows.Add(dataObject.GetExcelRow());
			}
			return rows;
		}

		/// <summary>
		/// Таблица, содержащая созданнные объекты в режиме offline
		/// </summary>
		public DataTable DataTable
		{
			// Reading this property loads the source's tables first, whereas _dataTable gives the
			// field without loading.
			get
			{
				DataSource.LoadTables();
				return _dataTable;
			}
		}

		/// <summary>
		/// Адаптер для таблицы
		/// </summary>
		public DbDataAdapter DataAdapter { private get; set; }

		public override string Category => DataType.Category;

		private void ClearWithConfirmation()
		{
			// While an import is pending, the clear command opens the advanced importer instead of
			// clearing.
			if (LastImportWasNotFinished)
			{
				ImportFromExcelAdvanced();
				return;
			}
			Clear(true);
		}
		public void Clear()
		{
			Clear(false);
		}

		/// <summary>
		/// Removes every object, asking once when confirmation is on; objects that still have links
		/// are kept. ToArray copies the items first because removal changes DataObjects.
		/// </summary>
		private void Clear(bool confirmation)
		{
			_deleteOperation = true;
			try
			{
				var dataItemsForRemove = new List<IDataObject>(DataObjects.ToArray());
				RemoveDataObjects(dataItemsForRemove, confirmation);
				AcceptChanges();
			}
			finally
			{
				_deleteOperation = false;
			}
		}

		public void RemoveDataObjectWithConfirmation(IDataObject dataObject)
		{
			RemoveDataObject(dataObject, true);
		}

		public bool RemoveDataObject(IDataObject dataObject)
		{
			return RemoveDataObject(dataObject, false);
		}
		#region Delete objects
		/// <summary>
		/// Removes one object after an optional Yes/No prompt. Objects still referenced by
		/// children, virtual lists or kit items are kept. With confirmation the user is told which
		/// objects refer to it; without confirmation a linked object is kept silently and false is
		/// returned. AcceptChanges runs whether or not anything was removed.
		/// </summary>
		private bool RemoveDataObject(IDataObject dataOjbect, bool confirmation)
		{
			bool deleted = false;
			_deleteOperation = true;
			try
			{
				if (dataOjbect == null)
				{
					return false;
				}
				//Запрашиваем подтверждение на удаление объекта
				if (!confirmation || _messageBox.Show(string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ВыДействительноХотитеУдалитьОбъект__0___), dataOjbect.Text),
					LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ПодтвержениеУдаления),
					MessageBoxButton.YesNo, MessageBoxImage.Warning) == DialogResult.Yes)
				{
					var linkedParents = CheckForLinks(dataOjbect);
					if (linkedParents.Count == 0)
					{
						deleted = DataObjects.Remove(dataOjbect as DataObject);
					}
					else if(confirmation)
					{
						var message = string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НаОбъект__0__СсылаютсяСледующиеОбъекты__1_), dataOjbect.Text, Environment.NewLine);
						// At most ten referencing objects are listed, each with its table.
						// Example: with 12 links the first 10 are listed and "..." is appended;
						// with 3, all three are listed.
						for (int i = 0; i < 10 && i < linkedParents.Count; i++)
						{
							message += string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.__0___Таблица__1___2_),
								linkedParents[i].Text, linkedParents[i].DataTypedSource.Text, Environment.NewLine);
						}

						if (linkedParents.Count > 10)
						{
							message += "...";
						}

						_messageBox.Show(message, string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НевозможноУдалитьОбъект__0__), dataOjbect.Text),
							MessageBoxButton.OK, MessageBoxImage.Warning);
					}
				}
				AcceptChanges();
				return deleted;
			}
			finally
			{
				_deleteOperation = false;
			}
		}

		public void RemoveDataObjectsWithConfirmation(List<IDataObject> dataObjList)
		{
			RemoveDataObjects(dataObjList, true);
		}

		/// <summary>
		/// Bulk removal asks once for the whole list and keeps only objects without links. If some
		/// objects were filtered out, it asks again with the count that will actually be removed;
		/// for example, 5 selected with 2 linked gives a second prompt for 3. If none can be
		/// removed, a warning is shown and the method returns before writing. Removal runs between
		/// BeginUpdate and EndUpdate on the collection, and the elapsed time goes to Trace.
		/// </summary>
		private void RemoveDataObjects(ICollection<IDataObject> dataObjList, bool confirmation)
		{
			if (dataObjList.Count == 0)
			{
				return;
			}
			_deleteOperation = true;
			try
			{
				var message = string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ВыДействительноХотитеУдалитьЭтиОбъекты_количество__0___), dataObjList.Count);
				if (!confirmation ||
 _messageBox.Show(message, LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ПодтвержениеУдаления), MessageBoxButton.YesNo, MessageBoxImage.Warning) == DialogResult.Yes)
				{
					var sw=new Stopwatch();
					sw.Start();
					var listOfDataObjectsForDelete = new List<IDataObject>();
					foreach (var item in dataObjList)
					{
						if (CheckForLinks(item).Count == 0)
						{
							listOfDataObjectsForDelete.Add(item);
						}
					}
					if (listOfDataObjectsForDelete.Count == 0)
					{
						_messageBox.Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.НевозможноУдалитьОбъекты_), PlatformLocalizationDictionary.Внимание, MessageBoxButton.OK, MessageBoxImage.Warning);
						return;
					}
					var continueDelete = true;
					if (listOfDataObjectsForDelete.Count != dataObjList.Count)
					{
						message = string.Format(
							LocalizationManagerExtension.GetLocalizedString(
								DataBaseLocalizationDictionary.НевозможноУдалитьВсеОбъекты_ПродолжитьУдаление_будетУдаленноОбъектов__0___), listOfDataObjectsForDelete.Count);
						continueDelete = _messageBox.Show(message, LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ПодтвержениеУдаления), MessageBoxButton.YesNo, MessageBoxImage.Warning) == DialogResult.Yes;
					}

					if (continueDelete)
					{
						//Производим удаление объектов
						DataObjects.BeginUpdate();
						foreach (var objForRemove in listOfDataObjectsForDelete)
						{
							DataObjects.Remove(objForRemove as DataObject);
						}

						DataObjects.EndUpdate();
					}
					sw.Stop();
					Trace.WriteLine($"DataTypedSource.RemoveDataObjects({dataObjList.Count}): {sw.Elapsed}");
				}
				AcceptChanges();
			}
			finally
			{
				_deleteOperation = false;
			}
		}

		/// <summary>
		/// Calls to this method are compiled only in DEBUG builds. After a prompt, it empties the
		/// non-private child fields and virtual list fields of each object, so those references no
		/// longer point at it. The work is wrapped in BeginUpdateTypedSources and
		/// EndUpdateTypedSources on the data source.
		/// </summary>
		[Conditional("DEBUG")]
		private void RemoveParentReferences(IEnumerable<IDataObject> dataObjList)
		{
			if (DataType.DataFieldsChildren.Count > 0 && _messageBox.Show(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary._Debug_УдалитьВсеСсылкиНаУдаляемыеОбъекты_), LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary.ПодтвержениеУдаления), MessageBoxButton.YesNo, MessageBoxImage.Warning) == DialogResult.Yes)
			{
				//удаляем все связанные ссылки на удаляемый объект
				DataSource.BeginUpdateTypedSources();

				foreach (var objForRemove in dataObjList)
				{
					foreach (DataFieldChild childDataField in DataType.DataFieldsChildren.Cast<DataFieldChild>())
					{
						if (!childDataField.IsPrivateRef && !childDataField.ReferenceType.IsObsolete)
						{
							childDataField.SetData(objForRemove, new List<IDataObject>());
						}
					}
					foreach (var dataField in DataType.DataFieldsList.OfType<DataFieldList>())
					{
						if (!dataField.ReferenceType.IsObsolete && dataField.IsVirtualList)
						{
							dataField.SetData(objForRemove, new List<IDataObject>());
						}
					}

				}

				DataSource.EndUpdateTypedSources();
			}
		}
		#endregion

		/// <summary>
		/// Collects the objects that still refer to dataObj: objects in non-private child fields
		/// and virtual list fields whose types are not obsolete, plus kits in other sources whose
		/// items link to it. Private children are left out because DestroyPrivateDataObjects
		/// removes them together with their owner. An empty list allows deletion.
		/// </summary>
		private List<IDataObject> CheckForLinks(IDataObject dataObj)
		{
			var result = new List<IDataObject>();
			var dataObject = dataObj as DataObject;
			if (dataObject == null)
			{
				return result;
			}
			foreach (DataFieldChild childDataField in DataType.DataFieldsChildren.Cast<DataFieldChild>())
			{
				if (!childDataField.IsPrivateRef && !childDataField.ReferenceType.IsObsolete)
				{
					var items = childDataField.GetData(dataObj);
					result.AddRange(items);
				}
			}
			foreach (DataFieldList dataField in DataType.DataFieldsList.Cast<DataFieldList>())
			{
				if (!dataField.ReferenceType.IsObsolete && dataField.IsVirtualList)
				{
					var items = dataField.GetData(dataObj);
					result.AddRange(items);
				}
			}

			result.AddRange(CheckKitsForLinks(dataObj));
			return result;
		}

		/// <summary>
		/// Scans every other typed source whose type is a DbKit and checks the object's business
		/// object whenever it is a DbKitItem.
		/// </summary>
		private IEnumerable<IDataObject> CheckKitsForLinks(IItemObject dataObj)
		{
			var dataObjList = new List<IDataObject>();

			foreach (DataTypedSource tTds in DataSource.DataTypedSources)
			{
				if (tTds == this || (!typeof(DbKit).IsAssignableFrom((tTds).DataType.Type)))
				{
					continue;
				}

				foreach (DataObject kObj in (tTds).DataObjects)
				{
					var tItem = kObj.Object as DbKitItem;
					if (tItem != null)
					{
						dataObjList.AddRange(CheckKitForLinks(tItem, dataObj));
					}
				}
			}
			return dataObjList;
		}

		/// <summary>
		/// Reflects over the kit item's properties. For each property marked as a link to a
		/// database object that holds dataObj's business object, the kit's own DataObject is added
		/// once per call. Child kit items are searched recursively, so the same kit can appear
		/// again through several items. If no source exists for the kit's type, the property scan
		/// stops, but child items are still searched.
		/// </summary>
		private IEnumerable<IDataObject> CheckKitForLinks(DbKitItem kitItem, IItemObject dataObj)
		{
			var dataObjList = new List<IDataObject>();
			var props = kitItem.GetType().GetProperties();

			var kit = kitItem.Kit as IDbIdProvider;
			if (kit == null)//если набор еще не сохранен в базе данных
			{
				return dataObjList;
			}

			for (var i = 0; i < props.Length; i++)
			{
				var attr = ReflectionHelper.GetDatabaseSerializableAttribute(props[i]);
				// Only the first database-serializable attribute of a property is considered.
				if (attr.Length > 0 && attr[0].PropertyType == DbSerializablePropertyType.LinkToDataBaseObject)
				{
					var item = props[i].GetValue(kitItem, null) as IDbIdProvider;
					if (item != null && dataObj.Object == item)
					{
						var dTypeSrc = DataSource.DataTypedSources[kit.GetType()];
						if (dTypeSrc == null)
						{
							break;
						}
						var dataObject = dTypeSrc.GetDataObject(kit.DbId);
						if (dataObject != null && !dataObjList.Contains(dataObject))
						{
							dataObjList.Add(dataObject);
						}
					}
				}
			}

			foreach (var item in kitItem.Children)
			{
				var childKitItem = item as DbKitItem;
				if (childKitItem != null)
				{
					dataObjList.AddRange(CheckKitForLinks(childKitItem, dataObj));
				}
			}

			return dataObjList;
		}

		/// <summary>
		/// Выделенный объект пользователем
		/// </summary>
		public IDataObject LastSelectedDataObject
		{
			get
			{
				return _lastSelectedDataObject;
			}
			// Setting a non-null object also makes this source the data source's last selected
			// one; setting null leaves that unchanged.
			set
			{
				_lastSelectedDataObject = value;

				if (value != null)
				{
					DataSource.LastSelectedTypedSource = this;
				}
			}
		}
		private IDataObject _lastSelectedDataObject;

		/// <summary>
		/// Создает новую строку
		/// </summary>
		/// <returns>Новый бизнесовый объект, связанный со строкой в базе данных</returns>
		public DataObject AddNewDataObject()
		{
			return AddNew(NewDataObject());
		}

		IDataObject IDataTypedSource.AddNewDataObject()
		{
			return AddNewDataObject();
		}

		/// <summary>
		/// Создает новую строку с данным ключом
		/// </summary>
		public DataObject AddNewDataObject(int id)
		{
			// The requested id is checked against the table before use, and an existing id throws
			// ArgumentException. Writing it replaces the auto-increment value the new row
			// received.
			var newDataObject = NewDataObject();

			var dr = _dataTable.Rows.Find(id);
			if (dr != null)
			{
				throw new ArgumentException($"A row with id {id} is already in the table", nameof(id));
			}
			newDataObject.DataRow["id"] = id;

			return AddNew(newDataObject);
		}

		IDataObject IDataTypedSource.AddNewDataObject(int id)
		{
			return AddNewDataObject(id);
		}

		/// <summary>
		/// Shared tail of both AddNewDataObject overloads. It stamps AddIn.ProductCode, adds the
		/// object and its row, initializes the object when the source is not updatable (OnNewObject
		/// does so otherwise), then writes.
		/// </summary>
		private DataObject AddNew(DataObject newDataObject)
		{
			newDataObject.ProductCode = AddIn.ProductCode;
			AddDataObject(newDataObject);
			if (!DataSource.IsUpdatable)
			{
				newDataObject.Initialize();
			}
			AcceptChanges();
			return newDataObject;
		}

		/// <summary>
		/// Клонирует объект
		/// </summary>
		/// <param name="dataObjectForClone">Клонируемый объект</param>
		public IDataObject CloneDataObject(IDataObject dataObjectForClone)
		{
			// Fills a fresh object from the source object. Primitive fields copy their values,
			// with the Main field put through the localized copy format. Parent references copy
			// too: private parents are cloned recursively and shared ones reused. File references
			// copy. Child fields follow the parent rule, except that virtual shared lists are
			// skipped, and non-virtual lists copy. Kits also copy their structure via
			// DataBaseExporter. Name then becomes the source name plus " copy".
			var cloneDataObject = AddNewDataObject();
			foreach (IDataFieldPrimitive item in ((IExportable)dataObjectForClone).DataType.DataFieldsPrimitive)
			{
				if (!item.IsReadOnly && !item.IsDependent)
				{
					var df = cloneDataObject.DataType.DataFields[item.Name];
					var dfValue = item.GetValue(dataObjectForClone);
					if (item.Main)
					{
						dfValue = string.Format(LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary._0__Копия), dfValue);
					}
					df.SetValue(cloneDataObject,dfValue);
				}
			}

			foreach (DataFieldParent dataField in ((IExportable)dataObjectForClone).DataType.DataFieldsParent.Cast<DataFieldParent>())
			{
				var parentObj = dataField.GetParentData(dataObjectForClone) as DataObject;
				if (parentObj != null)
				{
					if (dataField.IsPrivateRef)
					{
						var dataTypedSource = parentObj.DataTypedSource;
						Guard.ThrowIf.Variable.IsNull(dataTypedSource, nameof(dataTypedSource));
						var privateObj = dataTypedSource.CloneDataObject(parentObj) as DataObject;
						cloneDataObject.DataType.DataFieldsParent[dataField.Name].SetValue(cloneDataObject, privateObj);
					}
					else
					{
						cloneDataObject.DataType.DataFieldsParent[dataField.Name].SetValue(cloneDataObject, parentObj);
					}
				}
			}

			foreach (IDataFieldFileReference dataField in ((IExportable)dataObjectForClone).DataType.DataFieldsFileReference)
			{
				var file = dataField.GetValue(dataObjectForClone);
				dataField.SetValue(cloneDataObject, file);	
			}

			foreach (DataFieldChild dataField in ((IExportable)dataObjectForClone).DataType.DataFieldsChildren.Cast<DataFieldChild>())
			{
				var childDataList = dataField.GetData(dataObjectForClone);
				if (dataField.IsPrivateRef)
				{
					var privateList = new List<IDataObject>();
					foreach (var privateChild in childDataList)
					{
						var childClone = privateChild.DataTypedSource.CloneDataObject(privateChild) as DataObject;
						privateList.Add(childClone);
					}
					cloneDataObject.DataType.DataFieldsChildren[dataField.Name].SetValue(cloneDataObject, privateList);
				}
				else
				{
					if (!dataField.IsVirtualChildren)
					{
						cloneDataObject.DataType.DataFieldsChildren[dataField.Name].SetValue(cloneDataObject, childDataList);
					}
				}
			}

			foreach (DataFieldList dataField in ((IExportable)dataObjectForClone).DataType.DataFieldsList.Cast<DataFieldList>())
			{
				if (!dataField.IsVirtualList)
				{
					var val = dataField.GetValue(dataObjectForClone);
					cloneDataObject.DataType.DataFieldsList[dataField.Name].SetValue(cloneDataObject, val);
				}
			}

			cloneDataObject.Name = dataObjectForClone.Name + @" copy";
			cloneDataObject.Description = dataObjectForClone.Description;
			cloneDataObject.Category = dataObjectForClone.Category;

			var kit = dataObjectForClone.Object as DbKit;
			if (kit != null)
			{
				var cKit = cloneDataObject.Object as DbKit;
				DataBaseExporter.ExportKit(kit, cKit, DataSource);
				((IExportable)dataObjectForClone).DataType.DataFieldsPrimitive["KitStructure"]?.SetValue(cloneDataObject, cKit.Structure);
			}

			AcceptChanges();
			cloneDataObject.Refresh();
			return cloneDataObject;
		}

		public int GetExportableObjectsCount()
		{
			return DataObjects.Count;
		}

	    IDataObject[] IExportable.GetExportableDataObjects()
	    {
	        return DataObjects.OfType<IDataObject>().ToArray();
	    }

	    /// <summary>
		/// Добавляет новый DataObject в DataTypedSource на вход подаётся уже созданный DataRow, который вставляется
		/// в DataTable в этом же методе.
		/// </summary>
		private void AddDataObject(DataObject dataObject)
		{
			// _addOperation makes Children_CollectionChanged insert the row and run OnNewObject
			// during Add; the row is added here only when the handler did not already add it.
			_addOperation = true;
			DataObjects.Add(dataObject);
			if (dataObject.DataRow != null && !DataTable.Rows.Contains(dataObject.DataRow["id"]))
			{
				DataTable.Rows.Add(dataObject.DataRow);
			}
			_addOperation = false;
		}

		public override bool IsVisible
		{
			get
			{
				// Hidden when the type is invisible, or when the data source hides empty tables
				// and this one has no objects. Counting objects reads Children, which may load the
				// tables.
				if (!DataType.IsVisible)
				{
					return false;
				}
				if (!DataSource.HideEmptyTable)
				{
					return true;
				}

				if (DataObjects.Count == 0)
				{
					return false;
				}

				return true;
			}
		}

		private bool _addOperation;
		private bool _dataLoad;

		/// <summary>
		/// BeginLoadData and EndLoadData bracket a bulk load and must be paired; otherwise rows
		/// added in between never have their values copied into their objects.
		/// </summary>
		public void BeginLoadData()
		{
			_dataLoad = true;
		}

		public void EndLoadData()
		{
			// The flag is cleared before Update so that UpdateDelayedRows applies the queued rows
			// instead of queuing them again.
			_dataLoad = false;
			Update();
		}

		public void RemoveSqlColumn(string columnName)
		{
			// Drops the column only when DataSource reports that it exists in the SQL table named
			// after this source.
			if (!DataSource.ContainsSqlColumn(columnName, Name))
			{
				return;
			}
			DataSource.RemoveSqlColumn(columnName, Name);
		}

		public void ExecuteNonQuerySqlCmd(DbCommand columnsCmd)
		{
			// The command is owned by this method. On updatable sources it runs and is disposed at
			// once; otherwise it is kept undisposed until UpdateDelayedTables runs it.
			if (DataSource.IsUpdatable)
			{
				using (columnsCmd)
				{
					columnsCmd.ExecuteNonQuery();
				}
			}
			else
			{
				_commandsForUpdate.Add(columnsCmd);
			}
		}

		public void SqlClear()
		{
			// Deletes all stored rows of the SQL table named after this source, at once or
			// deferred like any other command; the in-memory table and objects are left as they
			// are. A missing SQL table is skipped.
			if (!IsSqlTableExist())
			{
				return;
			}
			var cmdClearTable = DataSource.CreateDbCommand("DELETE FROM [" + Name + "]", DataSource.DbConnection);
			ExecuteNonQuerySqlCmd(cmdClearTable);
		}

		private bool IsSqlTableExist()
		{
			return DataSource.DbConnection.IsTableExists(Name);
		}

		public void ClearAdapters()
		{
			// Disposes the main adapter and every collection adapter and forgets them;
			// AcceptChanges skips the main table while DataAdapter is null.
			if (DataAdapter != null)
			{
				DataAdapter.Dispose();
				DataAdapter = null;
			}

			foreach (var adapter in AdaptersForCollection.Keys)
			{
				adapter?.Dispose();
			}
			AdaptersForCollection.Clear();
		}
	}
}
