using System;
using System.Collections.Generic;

using Prisarix.Studio.Tree;
using Prisarix.Data.DataBaseMager;
using Prisarix.Kit;
using Prisarix.Platform;
using Prisarix.Data.Localization;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    /// <summary>
    /// Контейнер для группы источников данных.
    /// </summary>
    public sealed class DbComposite : ItemComposite
    {
        #region Fields

        /// <summary>
        /// Root node for the attached databases; its children are DataBaseInfoRecord items.
        /// </summary>
        private readonly IDatabaseFolderSettings _databaseFolderSettings;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public DbComposite(IDatabaseFolderSettings databaseFolderSettings)
        {
            _databaseFolderSettings = databaseFolderSettings;

            Text = DataBaseLocalizationDictionary.БазыДанных.GetLocalizedString();
            IsCategorized = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Значки элемента.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Data.Images.dbsN };

        /// <summary>
        /// Корневой каталог баз данных
        /// </summary>
        [Property(Text = DataBaseLocalizationDictionary.КорневойКаталогБазДанных, ReadOnly = true)]
        public string DbFolder
        {
            // Read from the settings on each call, so it follows changes without a refresh.
            get { return _databaseFolderSettings.DbFolder; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Удаляет информацию о базе из списка подключенных.
        /// </summary>
        /// <param name="record"> Информация о базе. </param>
        public void DeleteRecord(IDataBaseInfo record)
        {
            // The cast throws InvalidCastException for an IDataBaseInfo that is not also an IItem.
            Children.Remove((IItem)record);
        }

        internal IItemCollection<DataBaseInfoRecord> DbList
        {
            get
            {
                // Null if Children is not the typed collection made by CreateItemCollection.
                return Children as IItemCollection<DataBaseInfoRecord>;
            }
        }

        /// <summary>
        /// Creates the item collection.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            // Supplies the typed collection that DbList relies on.
            return new ItemCollection<DataBaseInfoRecord>(this);
        }

        /// <summary>
        /// Добавляет ифнормацию о базе в список подключеных.
        /// </summary>
        /// <param name="newInfo"> Информация о базе. </param>
        public void Add(DataBaseInfoRecord newInfo)
        {
            Children.Add(newInfo);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            Children.Clear();
        }

        #endregion Methods
    }
}
