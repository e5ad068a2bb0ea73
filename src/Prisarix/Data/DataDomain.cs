/*
 * Represents one data assembly as a tree node whose children are the data sources created from
 * that assembly. Its name, text and icons all come from the assembly, and DataBase is the parent
 * it exposes. The context menu lets the user create a new source file through a save dialog or
 * open an existing source. Both paths add the source straight to this domain's collection,
 * bypassing DataBase.AddDataSource, so there is no duplicate path check and no AllSources entry.
 */
using Prisarix.Data.DbSourceFile;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Data
{
    sealed class DataDomain : ItemComposite, IDataDomain
    {
        public DataDomain(IDataAssembly dataAssembly)
        {
            // The assembly is required because the node's Name, Text and Images are all read from
            // it.
            Guard.ThrowIf.Argument.IsNull(dataAssembly, nameof(dataAssembly));

            DataAssembly = dataAssembly;
            Text = dataAssembly.Text;
            Name = dataAssembly.Name;
        }

        #region [ Свойства ]
        IDataSourceCollection IDataDomain.DataSources { get { return (Children as IDataSourceCollection) ?? throw new NullReferenceException(); } }
        /// <summary>
        /// Children comes from CreateItemCollection as a DataSourceCollection, so this cast
        /// succeeds while that override is kept.
        /// </summary>
        public DataSourceCollection DataSources { get { return (Children as DataSourceCollection) ?? throw new NullReferenceException(); } }
        IDataBase IDataDomain.DataBase { get { return Parent as IDataBase; } }
        /// <summary>
        /// Null when the node has no parent or the parent is not a DataBase.
        /// </summary>
        public DataBase DataBase { get { return Parent as DataBase; } }
        /// <summary>
        /// Сборка данных
        /// </summary>
        public IDataAssembly DataAssembly { get; }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menu = base.GetMenuItems(isReadOnly);

            // Creating a source is offered only when the tree is editable. Opening is always
            // offered.
            if (!isReadOnly)
            {
                var itemCreateDb = new ContextMenuCommandItem(nameof(MenuItemCaption._addNewDB),
                        DataBaseLocalizationDictionary.ДобавитьНовуюБазу.GetLocalizedString(),
                        clickDelegate: _ => AddNewDataSource())
                {
                    Image = Platform.Images.openFolder,
                };
                menu.Add(itemCreateDb);
            }

            var itemOpenDb = new ContextMenuCommandItem(nameof(MenuItemCaption._openDB),
                PlatformLocalizationDictionary.Открыть,
                clickDelegate: _ => OpenDataSource())
            {
                Image = Platform.Images.открытьРабочуюОбл,
            };
            menu.Add(itemOpenDb);

            return menu;
        }
        #endregion
        #region [ Методы ]
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataSourceCollection(this);
        }

        public override IEnumerable<Enum> Images => DataAssembly.Images;

        /// <summary>
        /// Добавляет новый <see cref="IDataSource"/>
        /// </summary>
        public void AddNewDataSource()
        {
            DataSource dataSource = DataAssembly.CreateSource() as DataSource;

            System.Windows.Forms.SaveFileDialog saveDialog = new()
            {
                Filter = $"DataSource files (*{DbFileExtension.SdfExtension};*{DbFileExtension.LdbExtension})|*{DbFileExtension.SdfExtension};*{DbFileExtension.LdbExtension}",
                Title = DataBaseLocalizationDictionary.НоваяБаза.GetLocalizedString(),
                FileName = DataBaseLocalizationDictionary.НоваяБаза_sdf.GetLocalizedString(),
            };
            // Cancelling the dialog leaves the domain unchanged, and the created source is
            // discarded.
            if (saveDialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != System.Windows.Forms.DialogResult.OK)
                return;
            // SaveAs writes the file before the source is added, so the new entry already has its
            // path.
            dataSource.SaveAs(saveDialog.FileName);
            DataSources.Add(dataSource);
        }

        /// <summary>
        /// Открывает <see cref="IDataSource"/>, полученный от <see cref="IDataAssembly"/>
        /// </summary>
        public void OpenDataSource()
        {
            DataSource dataSource = DataAssembly.CreateSource() as DataSource;
            try
            {
                dataSource.Open();
                // The source is added only when Open leaves a non-empty Path. Otherwise it is
                // dropped.
                if (!string.IsNullOrEmpty(dataSource.Path))
                    DataSources.Add(dataSource);
            }
            catch (Exception ex)
            {
                // The exception is logged with a localized message, and the source is not added.
                Studio.Utils.ExceptionLogger.Log(ex, DataBaseLocalizationDictionary.НеВозможноОткрытьБазу_.GetLocalizedString());
            }
        }
        #endregion
    }
}
