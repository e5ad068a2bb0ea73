/*
 * Holds the studio's general user settings: the startup action, the number of recent projects, and
 * the backup options, each carrying order, text, category and description attributes. The live
 * copy is reached through Instance, which reads the Config of the current Studio instance, so it
 * throws until Studio.SetInstance has run. The settings file name is exposed as ConfigName, and,
 * joined with the local user settings directory, as Path.
 */
using System;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using static Prisarix.OS;
using Prisarix.Reflection;
using static Prisarix.Studio.Core.Core.PropertyVisible.PropertyVisible;
using Prisarix.Studio.Core.Localization;
using Prisarix.Utils;
using static Prisarix.Studio.Core.ConfigGeneral;
using Prisarix.Studio.Core.Core.PropertyVisible;

namespace Prisarix.Studio.Core;

public sealed class ConfigGeneral : Prisarix.Utils.ISettingItem,   Prisarix.Studio.Core.Core.IBackupActionAndClearBackupProvider
{
    public static ConfigGeneral Instance => Studio.Instance.Config;
    
    
    /// <summary>
    /// There is no initializer, so this starts as OnStartup.None, the enum's zero value.
    /// </summary>
    [PropertyOrder(10)]
    [Property(
        Text = StudioCoreLocalizationDictionary.ПриСтарте,
        Category = Prisarix.PlatformLocalizationDictionary.Settings,
        Description = StudioCoreLocalizationDictionary.ДействиеПриЗапускеПрограммы)]
    public OnStartup StartupAction { get; set; }

    [PropertyOrder(20)]
    [Property(
        Text = StudioCoreLocalizationDictionary.КоличествоПроектовВМеню_Файл_Проекты_,
        Category = Prisarix.PlatformLocalizationDictionary.Settings,
        Description = StudioCoreLocalizationDictionary.КоличествоОтображаемыхПроектовВМеню_Файл_Проекты__ЗначениеДолжноБытьВПределахОт1До100)]
    public int RecentProjectCount
    {
        get => recentProjectCount;
        set
        {
            // Accepts 1 through 99, so 0 and 100 both throw. The check runs before the assignment,
            // so on failure the old value stays and no event is raised.
            if (value is < 1 or >= 100)
                throw new Exception(StudioCoreLocalizationDictionary.ВведитеЦелоеЧислоОт1До100.GetLocalizedString());
            recentProjectCount = value;
            // Raised on every accepted assignment, even when the value is unchanged.
            OnRecentProjectCountChanged();
        }
    }

    public event EventHandler RecentProjectCountChanged;
    public void OnRecentProjectCountChanged()
    {
        RecentProjectCountChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The default of 10 applies until the setter is called, and it does not pass through the range
    /// check.
    /// </summary>
    private int recentProjectCount = 10;

    [PropertyOrder(40)]
    [Property(
        Text = StudioCoreLocalizationDictionary.РезервноеКопирование,
        Category = StudioCoreLocalizationDictionary.РезервноеКопирование,
        Description = StudioCoreLocalizationDictionary.РезервноеКопирование)]
    public MakeBackup BackupAction { get; set; } = MakeBackup.BeforeOpen;

    /// <summary>
    /// Whether this property is offered depends on the filter type given to DynamicPropertyFilter.
    /// </summary>
    [PropertyOrder(50)]
    [DynamicPropertyFilter(typeof (BackupActionIsBeforeOpen))]
    [Property(
        Text = StudioCoreLocalizationDictionary.УдалятьРезервныеКопииАвтоматически,
        Category = StudioCoreLocalizationDictionary.РезервноеКопирование,
        Description = StudioCoreLocalizationDictionary.УдалятьРезервныеКопииАвтоматическиЕслиКоличествоКопийПревышаетДопустимое)
    ]
    public bool ClearBackup { get; set; }

    /// <summary>
    /// Starts at 1; being uint, it holds no negative values and has no upper check.
    /// </summary>
    [Prisarix.Reflection.PropertyOrder (60)]
    [DynamicPropertyFilter (typeof(BackupActionIsBeforeOpenAndClearBackup))]
    [Prisarix.Reflection.Property (
        Text = StudioCoreLocalizationDictionary.КоличествоРезервныхКопий,
        Category = StudioCoreLocalizationDictionary.РезервноеКопирование,
        Description = StudioCoreLocalizationDictionary.КоличествоРезервныхКопий)]
    public uint BackupCount { get; set; } = 1;
    public override string ToString()
    {
        return StudioCoreLocalizationDictionary.Настройки.GetLocalizedString();
    }

    public ConfigGeneral()
    { }

    /// <summary>
    /// Uses the same file name as ConfigName, and the directory is read from the studio on each
    /// access.
    /// </summary>
    public static string Path =>
        OS.PathCombiner.Combine(Studio.Instance.Directories.LocalUserSettings, "Prisarix.Studio.Core.ConfigGeneral.xml");
    #region Enums
    /// <summary>
    /// The attribute lists each value followed by its text key, in alternating pairs, one pair per
    /// distinct value.
    /// </summary>
    [EnumAttribute (new object[] { 
        MakeBackup.None,
        StudioCoreLocalizationDictionary.НеВыполнятьРезервноеКопирование,
        MakeBackup.BeforeOpen,
        StudioCoreLocalizationDictionary.ВыполнитьРезервноеКопированиеПриОткрытииПроекта
    })]
    public enum MakeBackup
    {
        // None and BeforeOpen are 0 and 1, and the aliases below share those values, so
        // comparisons treat each alias and its original as the same value.
        None,
        BeforeOpen,

        /// <summary>
        /// The same actions under the names the studio's start and the project use.
        /// </summary>
        NotBackup = None,
        Start = BeforeOpen,
    }
    [Prisarix.Reflection.EnumAttribute(new object[] { 
        OnStartup.None, 
        StudioCoreLocalizationDictionary.Ничего,
        OnStartup.LoadLastWorkspace, 
        StudioCoreLocalizationDictionary.ЗагрузитьПоследнийПроект, 
        OnStartup.OpenProject,
        StudioCoreLocalizationDictionary.ПоказатьОкно_ОткрытьПроект_,
        OnStartup.NewProject,
        StudioCoreLocalizationDictionary.ПоказатьОкно_СоздатьНовыйПроект_})]
    public enum OnStartup
    {
        // Values run from 0 to 3; OpenProjectDialog and OpenLastWorkspace equal OpenProject and
        // LoadLastWorkspace, so comparisons cannot tell them apart.
        None, 
        LoadLastWorkspace,
        OpenProject, 
        NewProject,

        /// <summary>
        /// The same actions under the names the studio's start uses.
        /// </summary>
        OpenProjectDialog = OpenProject,
        OpenLastWorkspace = LoadLastWorkspace
    }
    #endregion

    /// <summary>
    /// Returns the same file name as ConfigName, without the directory that Path adds.
    /// </summary>
    public string SettingName => ConfigName;

    public  static string ConfigName => "Prisarix.Studio.Core.ConfigGeneral.xml";
}
