using System.Collections.Generic;
using System.Reflection;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
   /// <summary>
   /// Документ регистра зон обнаружения
   /// </summary>
   public sealed class OpsFireZoneReport : ReportDocument, IReportUpdater
   {
      /// <summary>
      /// The same name is used to build the schema and to report it from GetSchemaName, so the two
      /// stay bound.
      /// </summary>
      public const string FireZonesSchemaName = "FireZoneTablePattern";

      /// <summary>
      /// Конструктор для инициализации документа зон обнаружения
      /// </summary>
      public OpsFireZoneReport()
      {
         // The config must be OpsFireZoneReportConfig; with any other config, SortingType reads as
         // ByRoom and ignores writes.
         this.ConfigItem = new OpsFireZoneReportConfig();
      }

      /// <inheritdoc />
      public override string GetBaseFolder()
      {
         string baseFolder = CaeAddin.Studio.Directories.ProgramInstallation;
         baseFolder = PathCombiner.Combine(baseFolder, "Report");
         baseFolder = PathCombiner.Combine(baseFolder, "FireZoneReport");
         return baseFolder;
      }

      /// <inheritdoc />
      public override string GetSchemaName()
      {
         return FireZonesSchemaName;
      }

      /// <inheritdoc />
      public override string GetConfigName()
      {
         // ConfigPath is static, so every fire zone document and document item shares one config
         // path.
         return ConfigPath;
      }

      /// <summary>
      /// Создание схемы для документа зон обнаружения
      /// </summary>
      /// <param name="assemblies">Сборки, которые сканируются на наличие данных с атрибутами</param>
      /// <returns>Схема документа зон обнаружения</returns>
      public static DocSchema CreateSchema(List<Assembly> assemblies)
      {
         // The schema is built from attributes found in the given assemblies, so record fields
         // only appear when they carry one of the four field attributes listed.
         DocSchema schema = DocSchema.Create(FireZonesSchemaName);
         schema.Assemblies.AddRange(assemblies);
         schema.TableAttributes.Add(typeof(OpsFireZoneTableAttribute));
         schema.FieldAttributes.Add(typeof(OpsFireZoneTableFieldAttribute));
         schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
         schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
         schema.DocumentItemType = typeof(OpsFireZoneTableDocumentItem);
         schema.BuildSchema();
         return schema;
      }

      /// <summary>
      /// Путь до файла конфигурации документа
      /// </summary>
      public static string ConfigPath { get; set; }

      /// <summary>
      /// Тип сортировки
      /// </summary>
      [PropertyOrder(300)]
      [Property(Text = CadToolwareLocalizationDictionary.КоличествоБукв, Category = CadToolwareLocalizationDictionary.КоличествоБукв)]
      public FireZoneSorterType SortingType
      {
         // When no suitable config is present, the default sorting is by room.
         get => (this.ConfigItem as OpsFireZoneReportConfig)?.SortingType ?? FireZoneSorterType.ByRoom;
         set
         {
            OpsFireZoneReportConfig docConfig = this.ConfigItem as OpsFireZoneReportConfig;
            if (docConfig != null)
            {
               docConfig.SortingType = value;
            }
         }
      }

      /// <inheritdoc />
      public void Update()
      {
         // The rebuild is handed to the table update command for this document type.
         ReportUpdater.UpdateReport<OpsFireZoneReport, OpsFireZoneTableUpdateCmd>(this);
      }
   }

   /// <summary>
   /// Элемент шаблона для таблиц зон обнаружения
   /// </summary>
   [ItemSerializable]
   public sealed class OpsFireZoneTablePatternTableItem : PatternTableItem
   {
   }

   /// <summary>
   /// Атрибут для таблиц зон обнаружения
   /// </summary>
   public sealed class OpsFireZoneTableAttribute : DocSchemaTableAttribute
   {
      /// <summary>
      /// Конструктор для инициализации атрибута для таблиц зон обнаружения
      /// </summary>
      public OpsFireZoneTableAttribute()
      {
         this.PatternTableItemType = typeof(OpsFireZoneTablePatternTableItem);
      }
   }

   /// <summary>
   /// Элемент документа зон обнаружения
   /// </summary>
   [ItemSerializable]
   public sealed class OpsFireZoneTableDocumentItem : CaeWordCadPatternDocumentItem
   {
      /// <summary>
      /// Конструктор для инициализации элемента документа зон обнаружения
      /// </summary>
      public OpsFireZoneTableDocumentItem()
      {
         // Rows per page are 26 on the first A4 page and 28 on later pages, e.g. 60 rows fill 3
         // pages: 26 + 28 + 6.
         this.PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
         this.PerStartPage = 26;
         this.PerNextPage = 28;
      }

      /// <inheritdoc />
      public override string GetDocTemplateFullPath(string fName)
      {
         // Templates are resolved relative to the directory of the shared static config path, not
         // the document's own folder.
         string configPath = this.GetConfigPath();
         string configDir = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(configPath));
         return PathCombiner.Combine(configDir, fName);
      }

      #region Methods

      private string GetConfigPath()
      {
         return OpsFireZoneReport.ConfigPath;
      }

      #endregion
   }

   /// <summary>
   /// Запись таблицы зон пожаротушения
   /// </summary>
   [OpsFireZoneTableAttribute(Text = OpsAddinLocalizationDictionary.ЗаписьТаблицыЗКСПС)]
   public sealed class OpsFireZoneTableRecord
   {
      /// <summary>
      /// A record made with a master is a continuation row: for sorting, its zone and room number
      /// come from the master when the master has them, or from the record's own fields otherwise.
      /// </summary>
      private readonly OpsFireZoneTableRecord _masterRecord;

      /// <summary>
      /// Конструктор по умолчанию, для необходимой запись в xml
      /// </summary>
      public OpsFireZoneTableRecord()
      {
      }

      /// <summary>
      /// Конструктор для записи пустой записи таблицы
      /// </summary>
      /// <param name="masterRecord">Запись таблицы </param>
      public OpsFireZoneTableRecord(OpsFireZoneTableRecord masterRecord)
      {
         this._masterRecord = masterRecord;
      }

      /// <summary>
      /// Возвращает значение поля Зона пожаротушения
      /// </summary>
      /// <returns>Значение</returns>
      public string GetFireZone()
      {
         // A null master zone also falls back to this record's own value.
         return this._masterRecord?.FireZone ?? FireZone;
      }

      /// <summary>
      /// Возвращает значение поля Номера помещений
      /// </summary>
      /// <returns>Значение</returns>
      public string GetRooms()
      {
         return this._masterRecord?.Rooms ?? Rooms;
      }
      
      /// <summary>
      /// Номер уровня
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = CaeProjectLocalizationDictionary.ОбъектСеть)]
      public string LevelNumber { get; set; }
      
      /// <summary>
      /// Зона пожаротушения
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = ObjectLibOpsLocalizationDictionary.ПараметрыСвойОбъектZoneDesigning)]
      public string FireZone { get; set; }

      /// <summary>
      /// Номера помещений
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НомераПомещений)]
      public string Rooms { get; set; }
      
      /// <summary>
      /// Наименования помещений
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НаименованияПомещений)]
      public string RoomsNames { get; set; }

      /// <summary>
      /// Тип извещателя
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.ТипыИзвещателей)]
      public string Annunciator { get; set; }

      /// <summary>
      /// Кол-во извещателей
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Кол_воИзвещателей)]
      public string AnnunciatorCount { get; set; }

      /// <summary>
      /// Алгоритм
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Алгоритм)]
      public string FireZoneAlgorithm { get; set; }

      /// <summary>
      /// Номера извещателей
      /// </summary>
      [OpsFireZoneTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НомераИзвещателей)]
      public string DeviceNumbers { get; set; }

   }
}
