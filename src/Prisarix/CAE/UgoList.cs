/*
 * Document listing conventional symbols. It keeps a config tree with one UgoListItem per type id
 * in the static ReportTypes list, stored in UgoList.cfg beside ConfigPath. LoadConfig reads that
 * file and reconciles it with ReportTypes: items whose id is no longer listed are dropped,
 * existing ones keep their state, and new ids get checked items. A missing or unreadable file
 * yields a default tree instead. SaveConfig writes ConfigRoot back, and ids are turned into types
 * through the IUgoTypes service resolved in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Ugo;
using Prisarix.CAE.Report.UgoList;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;

using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE;

[DocumentAttribute(
Name = "Условные обозначения", 
Text = CaeProjectLocalizationDictionary.УсловныеОбозначения,
Category = KitLocalizationDictionary.Отчеты,
Icon = Images.таблица,
IconSmall = Images.таблица16,
Description = CaeProjectLocalizationDictionary.УсловныеОбозначения,
DefaultFolder = CaeProjectLocalizationDictionary.УсловныеОбозначения,
FileExt = new[] { "xml" },
FileName = "UgoList.xml",
Serializer = typeof(DocReportSerializer<UgoList>),
Creator = typeof(UgoListReportCreator),
ViewTypes = new[] { typeof(DocReportView) },
IsAutoLoad = true,
ExceptApplication = new ApplicationTypeEnum[] { },
DefaultDocumentApplications = new[] { ApplicationTypeEnum.CwPlatform, ApplicationTypeEnum.CadToolWare,ApplicationTypeEnum.CwMonolith,ApplicationTypeEnum.CwCollaboration},
DefaultOrder = 1500
)]
public class UgoList : ReportDocument, IReportUpdater
{
    #region Fields

    public const string UgoListSchemaName = "UgoListPattern";
    private const string BLOCK_FILE_NAME = "ugolist_blocks.dwg";

    public const string CONFIG_FILE_NAME = "UgoList.cfg";
    // Maps report type ids to types. CreateUgoListItem depends on it.
    private readonly IUgoTypes _ugoTypes;
    #endregion

    #region Constructor

    public UgoList()
    {
        ConfigItem = new UgoListConfigItem();
        _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>()!;
    }
    #endregion

    #region Properties

    #region Element Import
    // Static and shared by every UgoList. It must be filled before LoadConfig, because an empty
    // list makes LoadConfig remove every stored item and MakeDefault produce an empty root.
    public static List<int> ReportTypes
    {
        get;
    } = new List<int>(); //Важно! Здесь храняться Id типов, для которых нужно сформировать пункты конфигурации
    #endregion

    #endregion
       
    public override string GetBaseFolder()
    {
        // Example: installation folder <install> gives <install>/Report/UgoList.
        string basefolder = CaeAddin.Studio!.Directories.ProgramInstallation;

        basefolder = PathCombiner.Combine(basefolder, "Report");
        basefolder = PathCombiner.Combine(basefolder, "UgoList");

        return basefolder;
    }

    public override string GetSchemaName()
    {
        return UgoListSchemaName;
    }

    public override string GetConfigName()
    {
        return ConfigPath;
    }

    public static DocSchema CreateSchema(List<System.Reflection.Assembly> assemblies)
    {
        DocSchema docSchema = DocSchema.Create(UgoListSchemaName);
        docSchema.Assemblies.AddRange(assemblies);
        docSchema.TableAttributes.Add(typeof(UgoListTableAttribute));
        docSchema.FieldAttributes.Add(typeof(UgoListFieldAttribute));
        docSchema.DocumentItemType = typeof(UgoListPatternDocumentItem);

        docSchema.BuildSchema();

        return docSchema;
    }

    public static string ConfigPath { get; set; } = null!;

    #region Config
    internal string GetBlockFileName()
    {
        // A missing directory yields an empty string. LoadConfig then finds no file and builds the
        // default tree.
        string? dir = Path.GetDirectoryName(ConfigPath);

        if (dir is null)
        {
            return string.Empty;
        }

        if (!Directory.Exists(dir))
        {
            return string.Empty;
        }

        string result = PathCombiner.Combine(dir, BLOCK_FILE_NAME);

        return result;
    }

    private string GetConfigFileName()
    {
        string? dir = Path.GetDirectoryName(ConfigPath);

        if (dir is null)
        {
            return string.Empty;
        }

        if (!Directory.Exists(dir))
        {
            return string.Empty;
        }

        string result = PathCombiner.Combine(dir, CONFIG_FILE_NAME);

        return result;
    }

    internal void LoadConfig()
    {
        // Cleared first, so if reading the file throws, no stale tree from an earlier load
        // remains.
        ConfigRoot = null;

        string fileName = GetConfigFileName();

        if (!File.Exists(fileName))
        {
            MakeDefault();
            return;
        }

        // A file that does not deserialize to a UgoListItemRoot is treated like a missing one.
        UgoListItemRoot? root = ItemSerializer.Serializer.Load(fileName) as UgoListItemRoot;
        if (root is null)
        {
            MakeDefault();
            return;
        }

        //****************************
        //!!! Обновление конфигурации
        //****************************

        //Создание Id, которые нужно добавить в конфиг
        List<int> idsToAdd = new List<int>(ReportTypes);

        //Список элементов на удаление
        List<UgoListItem> forRemoving = new List<UgoListItem>();

        //Удаление лишних элементов
        IEnumerable<UgoListItem> children = root.GetChildren<UgoListItem>();
        // Example: ReportTypes {1,2,3} and stored items 2 and 4. Item 4 is removed here, item 2 is
        // kept with its checked state, and checked items for 1 and 3 are appended below.
        foreach (UgoListItem item in children)
        {
            if (!idsToAdd.Contains(item.DeviceId))
            {
                forRemoving.Add(item);
            }
        }
        foreach (UgoListItem item in forRemoving)
        {
            root.Children.Remove(item);
        }

        //Уведомление о существующих типах
        IEnumerable<UgoListItem> ch = root.GetChildren<UgoListItem>();
        foreach (UgoListItem item in ch)
        {
            // Remove deletes only the first match. If ReportTypes lists an existing id twice, one
            // copy survives and a duplicate item is appended.
            if (idsToAdd.Contains(item.DeviceId))
            {
                idsToAdd.Remove(item.DeviceId);
            }
        }

        //Добавление отсутствующих пунктов в конфиг
        foreach (int id in idsToAdd)
        {
            // Ids that IUgoTypes does not know are skipped silently.
            UgoListItem? item = CreateUgoListItem(id);

            if (item is not null)
            {
                item.IsChecked = true;
                root.Children.Add(item);
            }
        }

        ConfigRoot = root;
    }

    internal void SaveConfig()
    {
        string fileName = GetConfigFileName();
        ItemSerializer.Serializer.Save(fileName, ConfigRoot);
    }

    private void MakeDefault()
    {
        // Default tree: one checked item per known id, in ReportTypes order.
        UgoListItemRoot root = new UgoListItemRoot();
        foreach (int id in ReportTypes)
        {
            UgoListItem? item = CreateUgoListItem(id);
            if (item is not null)
            {
                root.Children.Add(item);
            }
        }
        ConfigRoot = root;
    }

    private UgoListItem? CreateUgoListItem(int reportType)
    {
        // Unknown id gives null, which every caller skips.
        Type? t = _ugoTypes.GetTypeById(reportType);
        if (t == null)
        {         
            return null;
        }

        // The item description comes from the resolved type, not from the id.
        string str = UgoTextByType.GetUgoTypeText(t);

        UgoListItem item = new UgoListItem { DeviceId = reportType, Description = str };

        item.IsChecked = true;

        return item;
    }

    public UgoListItemRoot? ConfigRoot
    {
        get;
        private set;
    }
    #endregion

    // The generic updater is given this document type and its update command type.
    public void Update()
    {
        //метод универсальный. Нужно для Ccc определеить класс обновления Ccc и конфиг отчета Ccc
        ReportUpdater.UpdateReport<UgoList, UgoListUpdateCmd>(this);
    }
}
