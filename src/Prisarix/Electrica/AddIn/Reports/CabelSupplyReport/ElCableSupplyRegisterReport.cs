/*
 * Report document for the cable supply register. Its user-facing display flags read and write
 * through the CableRegisterConfigItem created in the constructor. The IElCableRegisterReport
 * members it does not expose are fixed: no region grouping, cable-type supports only and no
 * merging of identical supports. The schema name, the base folder under the program installation
 * and the static config path locate its files. CreateSchema builds the matching document schema
 * from the given assemblies, and Update hands the report to ElCableSupplyRegisterUpdateCmd through
 * the shared report updater.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Reports;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.AddIn.Reports.CabelSupplyReport;

public sealed class ElCableSupplyRegisterReport : ReportDocument, IReportUpdater, IElCableRegisterReport
{
    public const string CableRegisterSchemaName = "CableSupplyRegisterPattern";

    public ElCableSupplyRegisterReport()
    {
        ConfigItem = new CableRegisterConfigItem();
    }

    /// <summary>
    /// Typed view of ConfigItem. It throws NullReferenceException if ConfigItem has been replaced
    /// by null or by anything other than a CableRegisterConfigItem.
    /// </summary>
    private CableRegisterConfigItem CableRegConfigItem
    {
        get
        {
            if (ConfigItem is not CableRegisterConfigItem value)
            {
                throw new NullReferenceException();
            }

            return value;
        }
    }

    #region IElCableRegisterReport Members

    [PropertyOrder(310)]
    [Property(
        Text = ElectricaCoreLocalizationDictionary.Показыватькабелисилового_и_контрольного_питания,
        Description = ElectricaCoreLocalizationDictionary.Показыватькабелисилового_и_контрольного_питания,
        Category = CaeProjectLocalizationDictionary.Обработка)]
    public bool ShowSupplyAndPowerCables
    {
        get => CableRegConfigItem.ShowSupplyAndPowerCables;

        set => CableRegConfigItem.ShowSupplyAndPowerCables = value;
    }

    [PropertyOrder(311)]
    [Property(
        Text = ElectricaCoreLocalizationDictionary.Показыватькабелигрупповыхсетейрозеточных, Description =
            ElectricaCoreLocalizationDictionary.Показыватькабелигрупповыхсетейрозеточных,
        Category = CaeProjectLocalizationDictionary.Обработка)]
    public bool ShowGroupCables
    {
        get => CableRegConfigItem.ShowGroupCables;

        set => CableRegConfigItem.ShowGroupCables = value;
    }

    /// <summary>
    /// Fixed to false and carries no Property attribute, so the user cannot turn on grouping of all
    /// regions for this report.
    /// </summary>
    public bool GroupAllRegions => false;

    [PropertyOrder(313)]
    [Property(
        Text = ElectricaCoreLocalizationDictionary.Показыватькабелиуправления, Description =
            ElectricaCoreLocalizationDictionary.Показыватькабелиуправления,
        Category = CaeProjectLocalizationDictionary.Обработка)]
    public bool ShowControCables
    {
        get => CableRegConfigItem.ShowControlCables;

        set => CableRegConfigItem.ShowControlCables = value;
    }

    /// <summary>
    /// Support display is fixed to the CABLE flag alone, and identical supports are never merged.
    /// </summary>
    public ScsCanalTypeFlaggedEnum ShowCableSupports => ScsCanalTypeFlaggedEnum.CABLE;

    public bool AggregateSameCabelSupports => false;

    #endregion

    #region Overrides of ReportDocument

    public override string GetBaseFolder()
    {
        string? baseFolder = CaeAddin.Studio.Directories.ProgramInstallation;
        // The base folder is the program installation directory with Report and then
        // CableSupplyReport appended.
        baseFolder = PathCombiner.Combine(baseFolder, "Report");
        baseFolder = PathCombiner.Combine(baseFolder, "CableSupplyReport");
        return baseFolder;
    }

    public override string GetSchemaName()
    {
        return CableRegisterSchemaName;
    }

    public override string GetConfigName()
    {
        return ConfigPath;
    }

    #endregion

    /// <summary>
    ///     Создает схему документа ведомости кабелей
    /// </summary>
    /// <param name="assemblies">Сборки для построения схемы документа</param>
    /// <returns>Схема документа ведомости кабелей</returns>
    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
        DocSchema? docSchema = DocSchema.Create(CableRegisterSchemaName);
        docSchema.Assemblies.AddRange(assemblies);
        docSchema.TableAttributes.Add(typeof(CableRegisterTableAttribute));
        docSchema.FieldAttributes.Add(typeof(CableRegisterFieldAttribute));
        docSchema.FieldAttributes.Add(typeof(NoteFieldAttribute));
        docSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        docSchema.FieldAttributes.Add(typeof(DataFieldParentAttribute));
        // Ties the schema to the pattern item, whose template paths resolve against ConfigPath.
        docSchema.DocumentItemType = typeof(CableSupplyRegisterPatternDocumentItem);
        // BuildSchema runs last, after the assemblies, the attribute types and the item type are
        // registered.
        docSchema.BuildSchema();
        return docSchema;
    }

    /// <summary>
    /// Static and shared by every instance. GetConfigName returns it and the pattern item resolves
    /// templates from its directory, so it must be assigned before either is used.
    /// </summary>
    public static string? ConfigPath { get; set; }

    #region IReportUpdater Members

    public void Update()
    {
        // The type arguments pair this report with its own update command.
        ReportUpdater.UpdateReport<ElCableSupplyRegisterReport, ElCableSupplyRegisterUpdateCmd>(this);
    }

    #endregion
}
