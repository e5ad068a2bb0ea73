using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Localization;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Data
{
    /// <summary>
    /// Node grouping the data types of one assembly. Its children are a DataTypeCollection, and its
    /// parent is expected to be an IDataModel.
    /// </summary>
    internal class DataAssembly : ItemComposite, IDataAssembly
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAssembly"/> class.
        /// </summary>
        public DataAssembly()
        {
            IsCategorized = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Значки элемента.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.package1 };

        #endregion Properties

        #region Methods

        #region Other Methods
        /// <summary>
        /// Creates the item collection.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataTypeCollection(this);
        }

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <value>The data model.</value>
        IDataModel IDataAssembly.DataModel => Parent as IDataModel ?? throw new NullReferenceException();

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public DataTypeCollection DataTypes => Children as DataTypeCollection ?? throw new NullReferenceException();

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        IDataTypeCollection IDataAssembly.DataTypes => Children as IDataTypeCollection ?? throw new NullReferenceException();

        /// <summary>
        /// создать источник
        /// </summary>
        IDataSource IDataAssembly.CreateSource()
        {
            // Each call returns a new source bound to this assembly; nothing is cached.
            return new DataSource(this);
        }

        /// <summary>
        /// Имя сборки с расширением
        /// </summary>
        public virtual string AssemblyName => null;

        /// <summary>
        /// Сборка, если уже загружена (в нее загружены типизированные данные)
        /// </summary>
        public virtual Assembly Assembly => null;

        /// <summary>
        /// Возвращает или задает значение, определяющее видимость данных, расположенных в сборке
        /// </summary>
        public bool Visible { get; set; } = true;

        #region Properties

        /// <summary>
        /// Gets or sets the name of this <see cref="IItem"/>
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Имя)]
        public override string Name
        {
            // These overrides only add property grid attributes; values pass straight through to
            // the base.
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Gets the text representing the item.
        /// </summary>
        /// <value>The text.</value>
        [Property(Text = PlatformLocalizationDictionary.Название)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Gets the category of item.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Категория)]
        public override string Category
        {
            get { return base.Category; }
            set { base.Category = value; }
        }

        /// <summary>
        /// Gets the description of an item.
        /// </summary>
        /// <value>The description.</value>
        [Property(Text = PlatformLocalizationDictionary.Описание)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        #endregion
        #endregion

        #endregion Methods
    }
}
