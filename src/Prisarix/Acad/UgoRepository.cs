/*
 * Builds and keeps a catalog tree of UGO symbols taken from the UGO base, filtered by element
 * type, by the database constraints of a bound data object and by editor visibility. It also keeps
 * a list of recently picked symbols, persisted to an XML file in the user settings folder. The
 * constructor binds the optional data object, builds the tree and, when no type filter is set,
 * loads the recent list. RegenTree clears the roots and reruns the whole build, which also drops
 * recent entries whose symbol has left the base; Reload refreshes the base first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Prisarix.Extensions;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Studio.Core;
using static Prisarix.OS;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using JetBrains.Annotations;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad
{
#nullable enable
    [UsedImplicitly]
    internal sealed class UgoRepository : IUgoRepository
    {
        /// <summary>
        /// Holds the top-level catalog nodes; every build clears and refills this list in place, so
        /// Roots keeps exposing the same instance.
        /// </summary>
        private readonly List<CatalogItem> _roots = [];

        public UgoList LastUsedUgoList { get; } = [];

        /// <summary>
        /// Caps LastUsedUgoList at twenty entries, both when loading and when saving a new pick.
        /// </summary>
        private const int MaxLastUgoCount = 20;
        private readonly int _dbId = -1;
        private readonly Data.IDataObject? _dataObject;
        private readonly IUgoBaseComponent _ugoBase;
        private readonly IUgoDataBankComponent _ugoDataBank;
        private readonly IUgoTypes _ugoTypes;
        private readonly IDirectories _directories;
        private readonly int _typeId;
        private const string LastSelectedUgoListFileName = "LastSelectedUgoList.xml";

        public UgoRepository(IUgoBaseComponent ugoBase, IUgoDataBankComponent ugoDataBank, IUgoTypes ugoTypes,
            IDatabaseProxyComponent databaseProxyComponent, IDirectories directories, int typeId = 0,
            System.Type? dbTable = null, int dbId = 0)
        {
            _ugoBase = ugoBase;
            _ugoDataBank = ugoDataBank;
            _ugoTypes = ugoTypes;
            _directories = directories;
            _typeId = typeId;
            _dbId = dbId;
            // A data object is fetched only when both a positive id and a table type are given;
            // otherwise it stays null and CheckUgoConstarints accepts every filter.
            if ((dbId > 0) && (dbTable != null))
            {
                _dataObject = databaseProxyComponent.GetDataObject(dbTable, dbId);
            }

            RegenTree();
            // Recent symbols are read from disk only when no element-type filter is applied.
            if (typeId == 0)
            {
                LoadLastUsedUgo();
            }
        }

        public void Reload()
        {
            // Reloading the base first lets the rebuilt tree reflect it, since InitializeUgoBase
            // reads _ugoBase.UgoList.
            _ugoBase.ReloadUgoBase();
            RegenTree();
        }

        public void RegenTree()
        {
            _roots.Clear();
            InitializeUgoBase();
        }

        List<CatalogItem> IUgoRepository.Roots => _roots;

        internal int FilteredUgoItemDataCount => _roots.Sum(catalogItem => catalogItem.ChildrenTag.Count);

        internal UgoItemData? GetFirstOrDefaultUgoItemData()
        {
            var catalogItem = _roots.FirstOrDefault();

            if (catalogItem == null)
                return null;

            var children = catalogItem.ChildrenTag;

            return children?.FirstOrDefault();
        }

        private void InitializeUgoBase()
        {
            var ugos = _ugoBase.UgoList;
            foreach (var ugo in ugos)
            {
                // With a positive type id, symbols of any other element type are skipped.
                if ((_typeId > 0) && (_typeId != ugo.UgoElemTypeId))
                    continue;

                // если ВиД задан, то он должен удовлетворять ограничениям из БД
                if (_dbId <= 0 || !_ugoBase.IsUseDbFilters || CheckUgoConstarints(ugo.DbFilter))
                {
                    // Only types known to _ugoTypes are checked for editor visibility; unknown
                    // type ids fall through and are still installed.
                    if (_ugoTypes.ContainsTypeId(ugo.UgoElemTypeId))
                    {
                        var type = _ugoTypes.GetTypeById(ugo.UgoElemTypeId);
                        if ((type != null) && !_ugoDataBank.IsShowInEditor(type))
                            continue;
                    }

                    InstallUgo(ugo);
                }
            }

            // Children tags are collected only after every symbol has been placed, and then recent
            // entries no longer present in the base are dropped.
            InitializeCatalogsChildrenTags();

            RefreshLastUsedUgoList();
        }

        private void InitializeCatalogsChildrenTags()
        {
            foreach (var root in _roots)
            {
                root.CollectChildrenTag();
            }
        }

        private bool CheckUgoConstarints(string? dbFilter)
        {
            // An empty filter or a missing data object means there is no constraint, so the symbol
            // passes.
            if (string.IsNullOrEmpty(dbFilter))
                return true;
            if (_dataObject == null)
                return true;

            return DataFieldFilterBuilder.CheckDataObject(_dataObject, dbFilter);
        }

        private void InstallUgo(WoUgoData ugo)
        {
            // A failure while placing one symbol is logged and skipped, so the rest of the base
            // still loads.
            try
            {
                var catalogNode = InstallCatalogNode(ugo, null);

                catalogNode.Tag.Add(CreateUgoItem(ugo));
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }

        private CatalogItem InstallCatalogNode(WoUgoData ugo, CatalogItem? parentNode)
        {
            // The list from GetFolderPath is consumed by the recursive overload below, which
            // removes one name per level.
            var folderPath = _ugoBase.CatalogList.GetFolderPath(ugo.UgoCatalogPath);

            var node = InstallCatalogNode(folderPath, parentNode);

            // A complex symbol gets its own node titled by its description, attached under the
            // folder path above, or at the root when that path is empty.
            if (ugo.UgoComplex)
            {
                if (ugo.UgoElemDesc == string.Empty)
                {
                    ugo.UgoElemDesc = CadToolwareLocalizationDictionary.НетОписания.GetLocalizedString();
                }

                var uItem = new CatalogItem(ugo.UgoElemDesc) { Tag = [] };
                if (node != null)
                    node.Children.Add(uItem);
                else
                    _roots.Add(uItem);

                return uItem;
            }
            else
            {
                // A non-complex symbol of a positive type that the data bank does not exclude gets
                // an extra level named by the type's text under its folder node. When the folder
                // path is empty, that level is created at the root even for a type id of zero or
                // less.
                if (((ugo.UgoElemTypeId > 0) && !_ugoDataBank.IsExcludeTypeNameFromUgoBase(ugo.UgoElemTypeId))
                    || (node == null))
                {
                    var ugoText = _ugoDataBank.GetUgoText(ugo.UgoElemTypeId);
                    var virtualPath = new List<string>(1) { ugoText };

                    return InstallCatalogNode(virtualPath, node);
                }

                return node;
            }
        }

        /// <summary>
        /// Walks one folder name per call, reusing a child whose Text matches or creating it with
        /// an empty Tag list, and returns the deepest node. With an empty path it returns the given
        /// parent, which is null at the root. Example: path [A, B] from the root finds or adds A in
        /// _roots, then B under A, and returns B.
        /// </summary>
        private CatalogItem? InstallCatalogNode(List<string> folderPath, CatalogItem? parentNode)
        {
            if (folderPath.Count == 0)
            {
                return parentNode;
            }

            var folderName = folderPath[0];
            // Removing the head changes the caller's list, so the list is empty once the walk
            // finishes.
            folderPath.RemoveAt(0);

            var nodes = parentNode != null ? parentNode.GetChildren<CatalogItem>() : _roots;

            var item = nodes.FirstOrDefault(node => node.Text == folderName);
            if (item == null)
            {
                item = new CatalogItem(folderName);
                if (parentNode != null)
                    parentNode.Children.Add(item);
                else
                    _roots.Add(item);

                item.Tag = [];
            }

            return InstallCatalogNode(folderPath, item);
        }

        private UgoItemData CreateUgoItem(WoUgoData ugo)
        {
            var ugoItem = new UgoItemData
            {
                Name = _ugoDataBank.GetUgoText(ugo.UgoElemTypeId),
                Description = ugo.UgoElemDesc,
                BitmapImage = ugo.PreviewImageView(),
                Data = ugo
            };
            return ugoItem;
        }

        private void RefreshLastUsedUgoList()
        {
            foreach (var catalogItem in LastUsedUgoList.ToList())
            {
                if (!_ugoBase.UgoList.Any(ugo => catalogItem.IsSameUgoData(ugo)))
                {
                    LastUsedUgoList.Remove(catalogItem);
                }
            }
        }

        public void SaveLastSelected(UgoItemData selectedUgo)
        {
            // Moving an existing pick to the front avoids duplicates; only a new pick evicts the
            // oldest entry when twenty are already stored. Example: with 20 entries, picking entry
            // 7 again keeps the count at 20 and moves it first, while a new pick drops entry 20.
            var equalUgo = LastUsedUgoList.FirstOrDefault(selectedUgo.IsSameUgoData);
            if (equalUgo != null)
            {
                LastUsedUgoList.Remove(equalUgo);
            }
            else if (LastUsedUgoList.Count == MaxLastUgoCount)
            {
                LastUsedUgoList.Remove(LastUsedUgoList.Last());
            }

            LastUsedUgoList.Insert(0, selectedUgo);

            SaveLastUsedUgo();
        }

        private void SaveLastUsedUgo()
        {
            try
            {
                // An empty path, meaning there is no usable settings folder, skips saving
                // silently, and any write failure is swallowed.
                var fileName = LastSelectedUgoListFilePath;
                if (string.IsNullOrEmpty(fileName))
                    return;

                using var xmlWriter = XmlWriter.Create(fileName, new XmlWriterSettings());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("LastUsedUgo");

                foreach (var ugo in LastUsedUgoList)
                {
                    xmlWriter.WriteStartElement("WoUgoData");

                    // Only these four identifying fields are written; LoadLastUsedUgo matches them
                    // against the base to rebuild each item.
                    xmlWriter.WriteElementString(nameof(WoUgoData.UgoTypeId), ugo.Data.UgoTypeId.ToString());
                    xmlWriter.WriteElementString(nameof(WoUgoData.UgoElemTypeId), ugo.Data.UgoElemTypeId.ToString());
                    xmlWriter.WriteElementString(nameof(WoUgoData.UgoName), ugo.Data.UgoName);
                    xmlWriter.WriteElementString(nameof(WoUgoData.FileName), ugo.Data.FileName);

                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndDocument();
            }
            catch
            {
            }
        }

        private void LoadLastUsedUgo()
        {
            try
            {
                var fileName = LastSelectedUgoListFilePath;
                if (string.IsNullOrEmpty(fileName))
                    return;
                if (!File.Exists(fileName))
                    return;

                var xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);
                if (xmlDocument.DocumentElement == null)
                    return;

                var ugoNodes = xmlDocument.DocumentElement.SelectNodes("WoUgoData");

                WoUgoData previous = default;
                if (ugoNodes is null) return;

                // A node missing any of the four child elements ends the whole load at that point
                // and keeps the entries read so far; a non-numeric id throws, and the catch
                // swallows it.
                foreach (XmlNode ugoNode in ugoNodes)
                {
                    var ugoTypeIdNode = ugoNode.SelectSingleNode(nameof(WoUgoData.UgoTypeId));
                    if (ugoTypeIdNode is null) return;
                    var ugoTypeId = int.Parse(ugoTypeIdNode.InnerText);

                    var ugoElemTypeIdNode = ugoNode.SelectSingleNode(nameof(WoUgoData.UgoElemTypeId));
                    if (ugoElemTypeIdNode is null) return;
                    var ugoElemTypeId = int.Parse(ugoElemTypeIdNode.InnerText);

                    var ugoNameNode = ugoNode.SelectSingleNode(nameof(WoUgoData.UgoName));
                    if (ugoNameNode is null) return;
                    var ugoName = ugoNameNode.InnerText;

                    var fileNameNode = ugoNode.SelectSingleNode(nameof(WoUgoData.FileName));
                    if (fileNameNode is null) return;
                    var ugoFileName = fileNameNode.InnerText;


                    // Looks up the live symbol whose four stored fields all match, so each item is
                    // rebuilt from current base data rather than from the file.
                    var ugo = _ugoBase.UgoList.FirstOrDefault(ugoData => ugoData.UgoTypeId == ugoTypeId &&
                        ugoData.UgoElemTypeId == ugoElemTypeId && ugoData.UgoName == ugoName && ugoData.FileName == ugoFileName);

                    if (!ugo.IsSameUgoData(previous))
                    {
                        LastUsedUgoList.Add(CreateUgoItem(ugo));
                    }

                    // Stops once twenty entries are in the list, ignoring any further saved nodes.
                    if (LastUsedUgoList.Count == MaxLastUgoCount)
                        break;
                }
            }
            catch
            {
            }
        }

        private string? LastSelectedUgoListFilePath
        {
            get
            {
                var directory = _directories.LocalUserSettings;
                // An empty setting or a bare double backslash yields an empty string, which both
                // the load path and the save path treat as having no file.
                if (string.IsNullOrEmpty(directory) || directory == @"\\")
                {
                    return string.Empty;
                }
                else
                {
                    return PathCombiner.Combine(_directories.LocalUserSettings, LastSelectedUgoListFileName);
                }
            }
        }
    }
#nullable disable
}
