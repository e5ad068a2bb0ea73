/*
 * Acts as the root tree node that groups data sources into one domain per data assembly, and keeps
 * the list of opened sources in an XML config file under ConfigPathDir. The constructor builds a
 * domain for each assembly of the data model. AddDataSource then puts each source into the domain
 * with the same assembly, creating a domain when none matches, and reports it to the global
 * loader's bookkeeping. Open reads the config and replays each entry through AddDataSource, and
 * Save writes the same entries back. ExportFromExternal shows an export form between
 * ExternalSources and the destinations the caller passes in, and remembers the last chosen pair
 * across calls.
 */
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Wrapper;
using Prisarix.Platform.FormExtension;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Prisarix.Data.DbSourceFile;
using Prisarix.Data.Localization;
using Prisarix.Data.DataBaseMager;

namespace Prisarix.Data
{
    sealed class DataBase : ItemComposite, IDataBase
    {
        /// <summary>
        /// Resolved once in the constructor. AddSourceToAllSources uses it to look up wrappers, and
        /// export uses it to follow reload events.
        /// </summary>
        private readonly IGlbDbLoader _glbDbLoader;

        /// <summary>
        /// Static, so every instance shares it. Save writes nothing when the combined config path
        /// has no directory part.
        /// </summary>
        public static string ConfigPathDir { private get; set; } = string.Empty;

        string ConfigPath
        {
            get { return PathCombiner.Combine(ConfigPathDir, "DataBase.config"); }
        }

        /// <summary>
        /// Only AddSourceToAllSources adds to it, and only for sources the global loader returns no
        /// wrapper for.
        /// </summary>
        public ObservableCollection<IDataBaseInfo> AllSources { get; } = [];
        /// <summary>
        /// Feeds the left side of the export form. AddSourceToAllSources also searches it by DbFile
        /// to reuse an existing entry. Nothing in this class adds to it.
        /// </summary>
        public ObservableCollection<IDataBaseInfo> ExternalSources { get; } = [];
        #region [ Свойства ]
        /// <summary>
        /// Семейство доменов данных
        /// </summary>
        IDataDomainCollection IDataBase.DataDomains { get { return (Children as IDataDomainCollection) ?? throw new NullReferenceException(); } }
        IDataModel IDataBase.DataModel { get { return DataModel; } }

        /// <summary>
        /// Children is created by CreateItemCollection as a DataDomainCollection, so this cast
        /// succeeds as long as that override keeps returning that type.
        /// </summary>
        DataDomainCollection DataDomains { get { return (Children as DataDomainCollection) ?? throw new NullReferenceException(); } }
        private IDataModel DataModel { get; }
        #endregion

        #region [ Конструктор ]
        public DataBase(IDataModel dataModel)
            : base()
        {
            Guard.ThrowIf.Argument.IsNull(dataModel, nameof(dataModel));

            // The loader is resolved before the domains are built. AddDataSource needs it as soon
            // as sources arrive.
            _glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
            this.DataModel = dataModel;
            Text = DataBaseLocalizationDictionary.БазаДанных.GetLocalizedString();
            // Must run after DataModel is assigned, because CreateDomains enumerates
            // DataModel.DataAssemblies.
            CreateDomains();
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menu = base.GetMenuItems(isReadOnly);

            // The single added entry saves every source of every domain through
            // SaveAllDataSources.
            var itemSaveAllDbs = new ContextMenuCommandItem(nameof(MenuItemCaption._saveAllDBs),
                DataBaseLocalizationDictionary.СохранитьВсеБазы.GetLocalizedString(),
            clickDelegate: _ => SaveAllDataSources())
            {
                Image = Platform.Images.saveAll,
            };
            menu.Add(itemSaveAllDbs);

            return menu;
        }
        #endregion
        #region [ Методы ]
        /// <summary>
        /// Supplies the DataDomainCollection that both DataDomains casts expect Children to be.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataDomainCollection(this);
        }

        public override IEnumerable<Enum> Images => [Platform.Images.База];

        /// <summary>
        /// Создает домены
        /// </summary>
        private void CreateDomains()
        {
            // One domain per assembly, in model order. A domain is added even when it has no
            // sources yet.
            foreach (IDataAssembly dataAssembly in DataModel.DataAssemblies)
            {
                Children.Add(new DataDomain(dataAssembly));
            }
        }

        /// <summary>
        /// Принимает изменения во всех <see cref="IDataSource"/>
        /// </summary>
        public void AcceptChanges()
        {
            // The foreach casts require every domain to be a DataDomain and every source to be a
            // DataSource.
            foreach (DataDomain dataDomain in DataDomains)
            {
                foreach (DataSource dataSource in dataDomain.DataSources)
                {
                    dataSource.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Добавляет <see cref="IDataSource"/>
        /// </summary>
        public IDataSource AddDataSource(IDataSource dataSource)
        {
            // A source without an assembly is rejected with null and is not added anywhere.
            if (dataSource.DataAssembly == null)
                return null;

            // Assemblies are compared by reference, because == on interface types is reference
            // equality.
            foreach (IDataDomain dataDomain in DataDomains)
            {
                if (dataDomain.DataAssembly == dataSource.DataAssembly)
                {
                    // The duplicate check spans all domains and ignores case. If "C:\Db\A.sdf" is
                    // open and "c:\db\a.sdf" is added, the existing source is returned and the new
                    // one is dropped.
                    var existedSource = FindSourceByFileName(dataSource.Path);
                    if (existedSource == null)
                    {
                        dataDomain.DataSources.Add(dataSource);
                        AddSourceToAllSources(dataSource);
                        return dataSource;
                    }
                    else
                        return existedSource;
                }
            }
            var newDomain = new DataDomain(dataSource.DataAssembly);
            // The cast is needed because the domain's collection holds DataSource, so a source of
            // another type throws here.
            newDomain.DataSources.Add((DataSource)dataSource);
            DataDomains.Add(newDomain);
            AddSourceToAllSources(dataSource);
            return dataSource;
        }

        private void AddSourceToAllSources(IDataSource source)
        {
            // When the loader already knows the source, nothing more is recorded here.
            var baseInfo = _glbDbLoader.GetDataBaseWrapper(source);
            if (baseInfo == null)
            {
                // An ExternalSources entry is reused only on an exact, case-sensitive DbFile
                // match. Otherwise a new record is built with false as its second argument.
                baseInfo = ExternalSources.FirstOrDefault(s => s.DbFile == source.Path)
                    ?? new DataBaseInfoRecord(source, false);
                AllSources.Add(baseInfo);
            }
        }

        #region [ Методы ]
        /// <summary>
        /// Сохраняем конфигурацию <see cref="IDataBase"/> в файл
        /// </summary>
        public void Save()
        {
            XmlWriterSettings settings = new()
            {
                Indent = true,
                OmitXmlDeclaration = true
            };
            // Save requires a directory part in the config path and creates that directory when it
            // is missing.
            var directoryName = Path.GetDirectoryName(ConfigPath);

            if (string.IsNullOrEmpty(directoryName))
                return;

            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            XmlWriter writer = XmlWriterWrapper.Create(ConfigPath, settings);
            Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));

            // Close after Serialize flushes the written document to the file.
            Serialize(writer);
            writer.Close();
        }

        /// <summary>
        /// Сохраняем конфигурацию <see cref="IDataBase"/> во внешнем <see cref="XmlWriter"/>
        /// </summary>
        private void Serialize(XmlWriter writer)
        {
            Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));

            // The output looks like <DataBase Name=".." Text=".."><SourceName Text=".." Path=".."
            // DataAssemblyName=".."/></DataBase>. Each child element is named after the source, so
            // that name must be a valid XML name. Open reads only the attributes.
            writer.WriteStartElement("DataBase");
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Text", Text);
            foreach (DataDomain dataDomain in DataDomains)
            {
                foreach (DataSource dataSource in dataDomain.DataSources)
                {
                    writer.WriteStartElement(dataSource.Name);
                    writer.WriteAttributeString("Text", dataSource.Text);
                    writer.WriteAttributeString("Path", dataSource.Path);
                    writer.WriteAttributeString("DataAssemblyName", dataSource.DataAssembly.Name);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Открывает конфигурацию <see cref="IDataBase"/> из файла
        /// </summary>
        public void Open()
        {
            // A missing config file leaves the current state unchanged.
            if (!File.Exists(ConfigPath))
                return;
            XmlReader reader = XmlReader.Create(ConfigPath);
            Deserialize(reader);
            reader.Close();
        }

        private void Deserialize(XmlReader? reader)
        {
            if (reader == null)
                return;
            // Any failure while loading or adding is swallowed. Sources added before the failure
            // stay in place.
            try
            {
                XmlDocument doc = new();
                doc.Load(reader);
                if (doc.DocumentElement is not XmlElement el)
                    return;
                // Only a root element named DataBase is accepted, and its attributes overwrite
                // Name and Text.
                if (el.Name != "DataBase")
                    return;
                Name = el.GetAttribute("Name");
                Text = el.GetAttribute("Text");

                foreach (XmlElement element in el)
                {
                    string text = element.GetAttribute("Text");
                    string path = element.GetAttribute("Path");
                    string dataAssemblyName = element.GetAttribute("DataAssemblyName");

                    // Entries whose assembly name matches no existing domain are skipped. Since
                    // domains come from the data model, only assemblies known to the model load.
                    IDataAssembly dataAssembly = GetDataAssembly(dataAssemblyName);
                    if (dataAssembly != null)
                    {
                        IDataSource dataSource = dataAssembly.CreateSource();
                        // Open sets Path before AddDataSource, so the duplicate check can compare
                        // it. Text is restored after opening.
                        dataSource.Open(path);
                        dataSource.Text = text;
                        AddDataSource(dataSource);
                    }
                }
            }
            catch { }
        }

        private IDataAssembly? GetDataAssembly(string assemblyName)
        {
            // Matches on DataAssembly.Name, the same value Serialize writes to DataAssemblyName.
            foreach (DataDomain dataDomain in DataDomains)
            {
                if (dataDomain.DataAssembly.Name == assemblyName)
                    return dataDomain.DataAssembly;
            }
            return null;
        }

        /// <summary>
        /// Находит <see cref="IDataSource"/> по <see cref="IDataSource.Path"/>
        /// </summary>
        public IDataSource FindSourceByFileName(string fileName)
        {
            // A null or empty name returns null without searching.
            if (string.IsNullOrEmpty(fileName))
                return null;

            // The cast to IEnumerable<IDataDomain> lets LINQ flatten all sources. Null domains,
            // null sources and empty paths are skipped, and both sides are lowercased so the match
            // ignores case.
            foreach (var ds in ((IEnumerable<IDataDomain>)DataDomains).Where(d => d != null).SelectMany(d => d.DataSources))
            {
                if (!string.IsNullOrEmpty(ds?.Path) && ds.Path.ToLower() == fileName.ToLower())
                    return ds;
            }

            return null;
        }

        /// <summary>
        /// Возвращает <see cref="IDataAssembly"/> по указанной <paramref name="assembly"/>
        /// </summary>
        public IDataAssembly GetDataAssembly(System.Reflection.Assembly assembly)
        {
            foreach (DataDomain dataDomain in DataDomains)
            {
                // Compares the reflection assembly's FullName with each domain assembly's
                // AssemblyName. Returns null when no domain matches.
                if (dataDomain.DataAssembly.AssemblyName == assembly.FullName)
                    return dataDomain.DataAssembly;
            }
            return null;
        }
        #endregion

        /// <inheritdoc/>
        public void ExportFromExternal(ObservableCollection<IDataBaseInfo> destination) =>
            ExportFromExternal(destination, null);

        /// <inheritdoc/>
        public List<IDataObject> ExportFromExternal(IDataBaseInfo destination) =>
            ExportFromExternal([destination], null);

        /// <inheritdoc/>
        public List<IDataObject> ExportFromExternal(ObservableCollection<IDataBaseInfo> destSources, IDataType dataType)
        {
            // With no destination list or no external sources, an empty list is returned and no
            // form is shown.
            var exported = new List<IDataObject>();
            if (destSources == null)
                return exported;
            if (ExternalSources.Count == 0)
                return exported;
            var form = new Forms.WPF.ExportingForm();
            // When the loader reloads sources, this refreshes the left tree with a snapshot of
            // ExternalSources. Invoke runs the update on the form's dispatcher thread.
            EventHandler onSourcesReloaded = (sender, e) =>
            {
                var dispatcher = form.Dispatcher;
                Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));

                dispatcher.Invoke(() =>
                {
                    form.LeftExportExplorer.TreeControl.DataSources = [.. ExternalSources];
                });
            };
            // The flag is saved here so that the finally block can restore it.
            bool isUnloadEnabled = DataSourceUnloadSettings.IsUnloadEnabled;
            try
            {
                if (dataType != null)
                    form.Types = [dataType];

                // The handler is attached only for the duration of this call. The finally block
                // detaches it.
                _glbDbLoader.DataSourcesReloaded += onSourcesReloaded;
                form.LeftDataSources = [.. ExternalSources];
                form.RightDataSources = destSources;

                // The previous left selection is reused if it is still in ExternalSources,
                // otherwise the first entry is used. For example, if the last source was removed,
                // the first external source is selected.
                form.SelectedLeftSource = (_lastSelectedExportSourceLeft != null && ExternalSources.Contains(_lastSelectedExportSourceLeft)) 
                    ? _lastSelectedExportSourceLeft 
                    : ExternalSources.FirstOrDefault();
                form.SelectedRightSource = (_lastSelectedExportSourceRight != null && destSources.Contains(_lastSelectedExportSourceRight))
                    ? _lastSelectedExportSourceRight
                    : destSources.FirstOrDefault();

                // An early return still runs the finally block. The unload flag has not changed
                // yet, so restoring it changes nothing.
                if ((form.SelectedRightSource == null) || (form.SelectedLeftSource == null))
                    return exported;

                // Unloading stays disabled while the dialog is open and is restored in the finally
                // block.
                DataSourceUnloadSettings.IsUnloadEnabled = false;
                if (form.SelectedLeftSource.DataSource != null) // все бы ничего, но если нет базы, а файл ещё есть, то вылетает...; форму можно было бы не показывать вообще
                    form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                // Read even when the dialog was not shown, so the result is whatever the form
                // holds.
                exported = form.Exported;

                // Both selections are stored whether or not the dialog was shown.
                _lastSelectedExportSourceLeft = form.SelectedLeftSource;
                _lastSelectedExportSourceRight = form.SelectedRightSource;
            }
            finally
            {
                DataSourceUnloadSettings.IsUnloadEnabled = isUnloadEnabled;
                _glbDbLoader.DataSourcesReloaded -= onSourcesReloaded;
            }
            return exported;
        }

        /// <summary>
        /// Instance state that lets the next export call preselect the same pair.
        /// </summary>
        IDataBaseInfo _lastSelectedExportSourceLeft = null;
        IDataBaseInfo _lastSelectedExportSourceRight = null;

        public IImportExportLog ExportFromExcelRows(IDataSource dataSource, Type type, List<IRow> rows)
        {
            // Throws with a localized message naming the type when the indexer yields no table.
            // Otherwise the rows are passed to ImportFromExcelSimple and its log is returned.
            var dataTypedSource = dataSource.DataTypedSources[type];
            if (dataTypedSource == null)
                throw new Exception(string.Format(DataBaseLocalizationDictionary.НеВозможноНайтиТаблицуПоТипу_Тип__0_.GetLocalizedString(), type.FullName));
            return dataTypedSource.ImportFromExcelSimple(rows);
        }

        public List<IRow> GetExcelHeaders(IDataSource dataSource, Type type)
        {
            // Returns null when the source has no table for the type or the table is not
            // IExportable.
            var dataTypeSource = dataSource.DataTypedSources[type] as IExportable;
            return dataTypeSource?.DataType.GetExcelHeader();
        }

        public List<IRow> GetExcelRows(IDataSource dataSource, Type type)
        {
            // Returns null when the source has no table for the type.
            return dataSource.DataTypedSources[type]?.GetExcelRows();
        }

        public void SaveAllDataSources()
        {
            // Saves in domain order, then source order. An exception stops the remaining saves.
            foreach (DataDomain dataDomain in DataDomains)
            {
                foreach (DataSource dataSource in dataDomain.DataSources)
                {
                    dataSource.Save();
                }
            }
        }
        /// <summary>
        /// This class neither reads nor writes it.
        /// </summary>
        public IDataDomain LastSelectedDataDomain { get; set; }

        #endregion
        public List<IDataType> GetAllDataTypes()
        {
            // Collects the types of every domain's assembly, in domain order.
            var l = new List<IDataType>();
            foreach (DataDomain dataDomain in DataDomains)
            {
                foreach (IDataType dataType in dataDomain.DataAssembly.DataTypes)
                {
                    l.Add(dataType);
                }
            }
            return l;
        }
    }
}
