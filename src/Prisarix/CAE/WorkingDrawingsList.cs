/*
 * Registers the "working drawings list" report document with the studio. The Document attribute
 * points its creator and serializer at the generic DocReportCreator and DocReportSerializer for
 * this type. The class places its DWG and report templates under the installation's
 * Report\Register folder. It also builds the schema that describes its pattern.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.CAE.Report.WorkingDrawingList;
using Prisarix.Studio.Tree;
using static Prisarix.OS;

namespace Prisarix.CAE
{
    [NotForAutoTest]
    [Document(
        Name = @"Ведомость рабочих чертежей",
        Text = PlatformLocalizationDictionary.ВедомостьРабочихЧертежейОсновногоКомплекта,
        Category = StudioCoreLocalizationDictionary.ПроектныеДокументы,
        Icon = Images.List,
        IconSmall = Images.List16,
        Description = CaeProjectLocalizationDictionary.ВедомостьРабочихЧертежейОсновногоКомплекта_,
        FileName = @"Sketch register.xml",
        FileExt = new[] { "xml" },
        DefaultFolder = CaeProjectLocalizationDictionary.ВедомостьРабочихЧертежей,
        Serializer = typeof(DocReportSerializer<WorkingDrawingsList>),
        Creator = typeof(DocReportCreator<WorkingDrawingsList>),
        ViewTypes = new []{typeof(DocReportView)},
        IsAutoLoad = true,
        DefaultDocumentApplications = new []{ApplicationTypeEnum.Windows, ApplicationTypeEnum.Tablet, ApplicationTypeEnum.Phone},
        DefaultOrder = 300)]
    public class WorkingDrawingsList : ReportDocument
    {
        public const string WorkingDrawingListSchemaName = "WorkingDrawingListPattern";

        public static string ConfigPath { get; set; }

        public override string GetBaseFolder()
        {
            // The result is "<installation>\Report\Register". CadDwgDataGenerator resolves the
            // pattern's template file names against this folder.
            var baseFolder = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
            baseFolder = PathCombiner.Combine(baseFolder, "Report");
            baseFolder = PathCombiner.Combine(baseFolder, "Register");
            return baseFolder;
        }

        public override string GetSchemaName()
        {
            return WorkingDrawingListSchemaName;
        }

        public override string GetConfigName()
        {
            // ConfigPath is static, so every instance of this document returns the same value.
            return ConfigPath;
        }

        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var docSchema = DocSchema.Create(WorkingDrawingListSchemaName);
            docSchema.Assemblies.AddRange(assemblies);
            docSchema.TableAttributes.Add(typeof (WorkingDrawingListTableAttribute));
            docSchema.FieldAttributes.Add(typeof (WorkingDrawingListFieldAttribute));
            docSchema.DocumentItemType = typeof(WorkingDrawingListPatternDocumentItem);
            // BuildSchema is called last, after the assemblies, attribute types and item type are
            // registered.
            docSchema.BuildSchema();

            return docSchema;
        }
    }
}
