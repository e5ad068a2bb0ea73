/*
 * Report document type for the works scope list, registered through DocumentAttribute with an XML
 * file, the generic report serializer, creator and view, and auto-loading. Its files live under
 * the program installation's Report/WorksRegister folder, its schema name is
 * WorksScopeListPattern, and its config name is the static ConfigPath. CreateSchema builds a
 * DocSchema wired to this report's table attribute, field attribute and pattern document item
 * types. The NotForAutoTest mark keeps ReportUpdaterTest from flagging it.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using static Prisarix.CAE.Project.CaeAddin;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;


namespace Prisarix.CAE.Report.WorksScopeList;

[NotForAutoTest]
[DocumentAttribute(
    Name = "Ведомость объемов работ",
    Text = PlatformLocalizationDictionary.Ведомостьобъемовработ,
    Category = StudioCoreLocalizationDictionary.Прочее,
    Icon = Images.List,
    IconSmall = Images.List16,
    Description = PlatformLocalizationDictionary.Ведомостьобъемовработ,
    FileName = "Works register.xml",
    FileExt = new[] { "xml" },
    DefaultFolder = PlatformLocalizationDictionary.Ведомостьобъемовработ,
    Serializer = typeof(DocReportSerializer<WorksScopeList>),
    Creator = typeof(DocReportCreator<WorksScopeList>),
    ViewTypes = new[] { typeof(DocReportView) },
    IsAutoLoad = true,
    DefaultDocumentApplications = new[] { ApplicationTypeEnum.ForWeb, ApplicationTypeEnum.ForSolutionExplorer, ApplicationTypeEnum.ForMenu },
    DefaultOrder = 300)]
public class WorksScopeList : ReportDocument
{
    public const string WorksScopeListSchemaName = "WorksScopeListPattern";
    // Static and shared by all instances; nothing here assigns it, so it is null until set
    // elsewhere, and both GetConfigName and WorksScopeListPatternDocumentItem read it.
    public static string ConfigPath { get; set; }

    public override string GetBaseFolder()
    {
        var path = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
        // For an installation folder X, the two combines give X, then Report, then WorksRegister
        // as nested folders.
        path = PathCombiner.Combine(path, "Report");
        path = PathCombiner.Combine(path, "WorksRegister");
        return path;
    }

    public override string GetSchemaName()
    {
        return WorksScopeListSchemaName;
    }

    public override string GetConfigName()
    {
        return ConfigPath;
    }

    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
        // The schema gets the same name that GetSchemaName returns.
        var pattern = DocSchema.Create(WorksScopeListSchemaName);

        pattern.Assemblies.AddRange(assemblies);
        pattern.TableAttributes.Add(typeof(WorksScopeListTableAttribute));
        pattern.FieldAttributes.Add(typeof(WorksScopeListFieldAttribute));
        pattern.DocumentItemType = typeof(WorksScopeListPatternDocumentItem);
        // BuildSchema runs last, after the assemblies, attribute types and document item type are
        // all in place.
        pattern.BuildSchema();

        return pattern;
    }
}
