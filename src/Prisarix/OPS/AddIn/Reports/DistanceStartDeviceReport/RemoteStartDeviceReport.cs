/*
 * Report document for remote start devices that puts a RemoteStartDeviceConfig into ConfigItem,
 * names its schema and finds its base folder and config. The static ConfigPath is shared with
 * RemoteStartDeviceTableDocumentItem, which resolves templates next to it, so it has to be set
 * before either is used. CreateSchema registers the table attribute, the field attributes and the
 * document item type under the same name that GetSchemaName returns. Update hands the rebuild to
 * RemoteStartDeviceTableUpdateCmd through ReportUpdater.
 */
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using Prisarix.Acad.Localization;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.AddIn.Reports.FireZoneReport;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    /// <summary>
    /// Отчет устройств дистанционного пуска.
    /// </summary>
    public sealed class RemoteStartDeviceReport : ReportDocument, IReportUpdater
    {
        public static string ConfigPath { get; set; }

        private const string RemoteStartDeviceSchemaName = "RemoteStartDeviceTablePattern";

        public RemoteStartDeviceReport()
        {
            // SortingType reads and writes this object; if ConfigItem is replaced by another
            // config type, reads fall back to ByRoom and writes are ignored.
            ConfigItem = new RemoteStartDeviceConfig();
        }

        public void Update()
        {
            ReportUpdater.UpdateReport<RemoteStartDeviceReport, RemoteStartDeviceTableUpdateCmd>(this);
        }

        public override string GetBaseFolder()
        {
            // Throws when the studio, its directories or the installation path is missing;
            // otherwise the result is the installation folder followed by Report and
            // RemoteStartDevice.
            var path = CaeAddin.Studio?.Directories?.ProgramInstallation;
            Guard.ThrowIf.Variable.IsNull(path, nameof(path));
            path = PathCombiner.Combine(path, "Report", "RemoteStartDevice");
            return path;
        }

        public override string GetSchemaName()
        {
            return RemoteStartDeviceSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        /// <summary>
        /// Создает схему документа.
        /// </summary>
        /// <param name="assemblies">Ссылки на библиотеки классов, необходимые для создания схемы.</param>
        /// <returns>Схема документа.</returns>
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var schema = DocSchema.Create(RemoteStartDeviceSchemaName);
            schema.Assemblies.AddRange(assemblies);
            // These attribute types are registered together with the given assemblies, and
            // BuildSchema runs last, after every registration.
            schema.TableAttributes.Add(typeof(RemoteStartDeviceTableAttribute));
            schema.FieldAttributes.Add(typeof(RemoteStartDeviceTableFieldAttribute));
            schema.FieldAttributes.Add(typeof(SpecFieldAttribute));
            schema.FieldAttributes.Add(typeof(DataFieldPrimitiveAttribute));
            schema.DocumentItemType = typeof(RemoteStartDeviceTableDocumentItem);
            schema.BuildSchema();
            return schema;
        }

        /// <summary>
        /// Тип сортировки записей таблицы.
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = CadToolwareLocalizationDictionary.Sorting, Category = CadToolwareLocalizationDictionary.Sorting)]
        public RemoteStartDeviceSortingType SortingType
        {
            get => (ConfigItem as RemoteStartDeviceConfig)?.SortingType ?? RemoteStartDeviceSortingType.ByRoom;
            set
            {
                if (ConfigItem is RemoteStartDeviceConfig config)
                    config.SortingType = value;
            }
        }
    }
}
