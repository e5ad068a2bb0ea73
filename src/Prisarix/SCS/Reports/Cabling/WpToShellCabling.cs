using System.Collections.Generic;
using System.Reflection;

using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.SCS.Reports.Cabling;

/// <summary>
/// Отчет "Таблица прокладки кабелей"
/// </summary>
public sealed class WpToShellCabling : ReportDocument, IReportUpdater
{
    #region ================ Константы ================
    /// <summary>
    /// Название схемы
    /// </summary>
    public const string CableDicSchemaName = "WpToShellCabling";
    #endregion

    #region ================== Методы ===================
    /// <summary>
    /// Полный путь к папке с файлами отчета
    /// </summary>
    public override string GetBaseFolder()
    {
        // The report folder sits under the program installation and is named after the schema, so
        // renaming CableDicSchemaName also moves the folder that is read.
        return
          PathCombiner.Combine(CaeAddin.Studio.Directories.ProgramInstallation, "Report", CableDicSchemaName);
    }

    /// <summary>
    /// Название схемы
    /// </summary>
    public override string GetSchemaName()
    {
        return CableDicSchemaName;
    }

    /// <summary>
    /// Имя конфигурационного файла
    /// </summary>
    public override string GetConfigName()
    {

        // ConfigPath is static and empty until the installer assigns it at start-up, so an
        // instance created earlier returns null here.
        return ConfigPath;
    }

    /// <summary>
    /// Создание схемы таблиц связей
    /// </summary>
    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
        // The schema is built from the attribute and assembly lists registered below, so every
        // list has to be filled before BuildSchema is called.
        DocSchema schema = DocSchema.Create(CableDicSchemaName);
        // Добавление сборок типов
        schema.Assemblies.AddRange(assemblies);
        // Добавление атрибутов таблиц
        schema.TableAttributes.Add(typeof(CablingTableAttribute));
        // Добавление атрибутов полей
        schema.FieldAttributes.Add(typeof(CablingFieldAttribute));
        // Primitive data fields and specification fields are accepted alongside the cabling field
        // attribute, so a pattern can mix all three kinds of field.
        schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        // Тип, в котором содержится схема
        schema.DocumentItemType = typeof(WpToShellCablingPatternDocumentItem);
        // BuildSchema runs only after the assemblies, attributes and item type are all set,
        // because it reads them.
        schema.BuildSchema();
        return schema;
    }

    /// <summary>
    /// Путь к XML файлу конфигурации
    /// </summary>
    public static string ConfigPath { get; set; }
    #endregion

    #region ======== Члены интерфейса IReportUpdater ========
    /// <summary>
    /// Обновить отчет
    /// </summary>
    public void Update()
    {
        // The update is delegated to the shared updater, typed by this report and by its update
        // command.
        ReportUpdater.UpdateReport<WpToShellCabling, Prisarix.SCS.AddIn.Reports.Cabling.WpToShellCabling.WpToShellCablingUpdateCmd>(this);
    }
    #endregion
}

/// <summary>
/// The pattern item is serializable so that it can be stored with the document and restored later.
/// </summary>
[ItemSerializable]
public sealed class WpToShellCablingPatternDocumentItem : CableDicPatternDocumentItem
{
    /// <summary>
    /// The pattern reads the same static path as the report, so both always agree on which
    /// configuration file is in use.
    /// </summary>
    protected override string GetConfigPath()
    {
        return WpToShellCabling.ConfigPath;
    }
}
