/*
 * Specification report document. It ties a SpecificationConfig, a schema name, a base folder and a
 * lazily resolved markers-filters object, which is saved and loaded next to the document file.
 * CreateSchema builds two schemas: the table schema, which uses DbSpecificationChildProvider and
 * the spec field attributes, and a root schema that SpecTableBuilder later finds by name.
 * SpecificationFilter chains five object filters through FiltersAggregator. Update hands the work
 * to the resolved ISpecificationUpdater.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

using JetBrains.Annotations;

using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using static Prisarix.CAE.Report._Common.PropertyVisible.PropertyVisible;
using static Prisarix.CAE.Report.Specification.PropertyVisible.PropertyVisible;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Kit.CheckableItem;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Reflection;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using Prisarix.CAE.Report.Specification.PropertyVisible;
using Prisarix.CAE.Report._Common.PropertyVisible;

#endregion

namespace Prisarix.CAE;

/// <summary>
///   Документ <strong>Спецификация</strong>
/// </summary>
[DocumentAttribute(
Name = "Спецификация",
Text = CaeProjectLocalizationDictionary.СпецификацияОборудованияИзделийМатериалов_ПоЗданиям,
Category = StudioCoreLocalizationDictionary.Отчеты,
Icon = Images.Specification,
IconSmall = Images.Specification16,
Description = CaeProjectLocalizationDictionary.СпецификацияОборудования_ПоЗданиям_,
FileName = "Specification.xml",
FileExt = new[] { "xml" },
DefaultFolder = PlatformLocalizationDictionary.Отчеты,
Serializer = typeof(DocReportSerializer<Specification>),
Creator = typeof(DocReportCreator<Specification>),
ViewTypes = new[] { typeof(Report.DocReportView) },
IsAutoLoad = true,
DefaultDocumentApplications = new[] { ApplicationTypeEnum.CwCollaboration, ApplicationTypeEnum.CwMonolith, ApplicationTypeEnum.CwServer },
DefaultOrder = 200
)]
public class Specification : ReportDocument, IReportUpdater
{
    #region константы

    // Name of the table schema, returned by GetSchemaName and used by CreateSchema.
    public const string SpecSchemaName = "SpecificationPattern";

    // Name of the root schema, which SpecTableBuilder uses to fetch the schema that decides which
    // objects are roots.
    public const string SpecSchemaRootName = "SpecificationRootSchema";

    #endregion

    #region конструктор

    /// <summary>
    ///   Конструктор.
    /// </summary>
    public Specification()
    {
        // The FireProof properties read and write this config. If ConfigItem later holds another
        // type, they fall back to their defaults.
        ConfigItem = new SpecificationConfig();
    }

    #endregion

    #region поля

    // свойства на отображаемые в таблице маркеры

    private IMarkersFiltersInfo? _filtersInfo;

    #endregion

    #region свойства

    #region свойства: сохраняемые

    // Not serialized with the document.
    [XmlIgnore]
    public List<IDocument> SubDocs { get; } = new List<IDocument>();

    /// <summary>
    ///   Фильтры маркеров для отображения в спецификации
    /// </summary>
    public IMarkersFiltersInfo FiltersInfo
    {
        // Resolved on first access only. Later reads return the cached instance, so the change
        // handler is attached once per document.
        get
        {
            if (_filtersInfo is not null)
            {
                return _filtersInfo;
            }

            _filtersInfo = CwPlatform.ResolveNotNull<IMarkersFiltersInfo>();
            // On every filter change, the filters are saved next to the current document path.
            // With no document open, nothing is saved.
            _filtersInfo.FiltersChanged += (_, _) =>
            {
                if (Document is not null)
                {
                    // нужно для сохранения маркеров (которые в input_layers) вместе со спецификацией!
                    FiltersInfo.Save(Document.Path);
                }
            };

            return _filtersInfo;
        }
    }

    #endregion

    #endregion

    public override string GetBaseFolder()
    {
        // If Studio or its directories are missing, the result is an empty string. Otherwise it is
        // <install>/Report/Equip.
        string? basefolder = CaeAddin.Studio?.Directories?.ProgramInstallation;
        if (basefolder is not null)
        {
            basefolder = PathCombiner.Combine(basefolder, "Report");
            basefolder = PathCombiner.Combine(basefolder, "Equip");
        }

        return basefolder ?? string.Empty;
    }

    public override string GetSchemaName()
    {
        return SpecSchemaName;
    }

    public override string GetConfigName()
    {
        return ConfigPath;
    }

    // Static and shared by all instances. SpecPatternDocumentItem resolves template files from
    // this path's directory, so it must be set before templates are looked up.
    public static string ConfigPath { get; set; } = null!;

    // Only the table schema is returned. The root schema built below is not returned;
    // SpecTableBuilder looks it up by SpecSchemaRootName.
    public static DocSchema CreateSchema(List<System.Reflection.Assembly> assemblies, Type? rootAttrType)
    {
        DocSchema docSchema = DocSchema.Create(SpecSchemaName);
        docSchema.ChildProvider = new DbSpecificationChildProvider(CwPlatform.ResolveNotNull<IMarkersFiltersInfo>());
        docSchema.Assemblies.AddRange(assemblies);
        docSchema.TableAttributes.Add(typeof(SpecTableAttribute));

        docSchema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
        docSchema.FieldAttributes.Add(typeof(DataFieldParentAttribute));
        docSchema.FieldAttributes.Add(typeof(SpecFieldAttribute));
        docSchema.FieldAttributes.Add(typeof(PropertyAttribute));

        docSchema.DocumentItemType = typeof(SpecPatternDocumentItem);

        docSchema.BuildSchema();

        DocSchema rootSchema = DocSchema.Create(SpecSchemaRootName);
        rootSchema.Assemblies.AddRange(assemblies);
        rootSchema.TableAttributes.Add(rootAttrType);
        rootSchema.BuildSchema();

        return docSchema;
    }

    #region свойства

    [XmlIgnore]
    [PropertyOrder(500)]
    [DynamicPropertyFilter(typeof(SpecificationMarkersFiltersIsVisible))]
    [Property(
        Text = CadToolwareLocalizationDictionary.ОтображаемыеМаркерыВСпецификации,
        Category = CaeProjectLocalizationDictionary.СвойстваДокумента,
        EditorType = typeof(FlagedEnumEditor),
        ExceptApplication = new[] { ApplicationTypeEnum.CwMonolith, ApplicationTypeEnum.CwCollaboration }
    )]
    public List<ICheckableItem> MarkersFilters
    {
        // Each read builds new wrappers from FiltersInfo. The setter ignores any assigned list.
        get => FiltersInfo.GenerateEditorWrappers();
        set { }
    }

    public IDocumentObjectsFilter SpecificationFilter
    {
        get
        {
            // A new aggregator is built on each read. The markable filter gets the current
            // FiltersInfo, so it follows the latest marker selection.
            List<IDocumentObjectsFilter> objectsFilters = new List<IDocumentObjectsFilter>
            {
                new SpecRootComlexObjectsFilter(),
                new SpecObjectsFilter(),
                new DontUseMeInSpecificationFilter(),
                new DbKitRefFilter(),
                new MarkableObjectsFilter(FiltersInfo)
            };
            return new FiltersAggregator(objectsFilters);
        }
    }

    #endregion

    #region методы

    /// <summary>
    ///   Сохраняет документ в файле с именем родного файла.
    /// </summary>
    /// <param name="fileName"> Имя файла </param>
    public override void Save(string fileName)
    {
        // The markers filters are saved under the same file name right after the document, and
        // Load mirrors this order.
        base.Save(fileName);
        FiltersInfo.Save(fileName);
    }

    /// <summary>
    ///   Загружает спецификацию
    /// </summary>
    /// <param name="name"> Имя файла </param>
    public override void Load(string name)
    {
        base.Load(name);
        FiltersInfo.Load(name);
    }

    /// <summary>
    ///   Обновление спецификации
    /// </summary>
    public virtual void Update()
    {
        // Virtual so that derived documents can resolve a different updater.
        CwPlatform.ResolveNotNull<ISpecificationUpdater>().UpdateSpecification(this);
    }

    #endregion

    #region Display Enabled Datas

    [PropertyOrder(600)]
    [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
    [Property(
        Text = CadToolwareLocalizationDictionary.ИспользоватьПротивопожариректаНдИспестацииДля,
        Category = CaeProjectLocalizationDictionary.СвойстваДокумента,
        Application = new[] { ApplicationTypeEnum.CwPlatform }
    )]
    public bool FireProofSpecObjectsMode
    {
        get
        {
            // When ConfigItem is not a SpecificationConfig, the getter returns true and the setter
            // drops the value. This matches the default in SpecificationConfig.
            if (ConfigItem is SpecificationConfig config)
            {
                return config.FireProofSpecObjectsMode;
            }

            return true;
        }
        set
        {
            if (ConfigItem is SpecificationConfig config)
            {
                config.FireProofSpecObjectsMode = value;
            }
        }
    }

    [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
    [Property(
        Text = CadToolwareLocalizationDictionary.ОкруглятьЧисловыеЗначенияВПротивопожарныхСпецификацияхДо,
        Description = CadToolwareLocalizationDictionary.ОкруглятьЧисловыеЗначенияПроектныхСведенийВПротивопожарнойСпецификацииДо,
        Category = CaeProjectLocalizationDictionary.СвойстваДокумента,
        TypeConverter = typeof(PatternTableColumnItem.RoundPrecisionValuesConverter),
        Application = new[] { ApplicationTypeEnum.CwPlatform }
    )]
    public double FireProofSpecObjectsRoundPrecision
    {
        get
        {
            if (ConfigItem is SpecificationConfig config)
            {
                return config.FireProofSpecObjectsRoundPrecision;
            }

            // 1 matches the default precision in SpecificationConfig.
            return 1d; // если конфиг null
        }
        set
        {
            if (ConfigItem is SpecificationConfig config)
            {
                config.FireProofSpecObjectsRoundPrecision = value;
            }
        }
    }

    // Static switch that defaults to true and is read only through reflection or external code.
    [UsedImplicitly]
    public static bool HasChildReports { get; set; } = true;

    #endregion
}
