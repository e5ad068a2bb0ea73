/*
 * Report document for the workplace dictionary. Its base folder is Report/WpDic under the program
 * installation directory, its schema is found by the constant name, and its config name comes from
 * the static ConfigPath. CreateSchema builds that named schema from the given assemblies, and
 * Update passes this document to the shared report updater with its update command.
 */
using System.Collections.Generic;
using System.Reflection;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.SCS.AddIn.Reports.WorkPlaceReport;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS.Reports
{
  public class WorkPlaceDictionary : ReportDocument, IReportUpdater
  {
    public const string WpDicSchemaName = "WpDicPattern";

    /// <summary>
    /// This is static, so setting it changes the config name for every instance; it is null until
    /// assigned.
    /// </summary>
    public static string ConfigPath { get; set; }

    public override string GetBaseFolder()
    {
      string baseFolder = CaeAddin.Studio.Directories.ProgramInstallation;
      baseFolder = PathCombiner.Combine(baseFolder, "Report");
      baseFolder = PathCombiner.Combine(baseFolder, "WpDic");
      return baseFolder;
    }

    public override string GetSchemaName()
    {
      return WpDicSchemaName;
    }

    public override string GetConfigName()
    {
      return ConfigPath;
    }

    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
      DocSchema result = DocSchema.Create(WpDicSchemaName);
      result.ChildProvider = new WpDicChildProvider();
      result.Assemblies.AddRange(assemblies);
      result.TableAttributes.Add(typeof (ScsWpDicTableAttribute));
      result.FieldAttributes.Add(typeof (ScsWpDicFieldAttribute));
      result.DocumentItemType = typeof (ScsWpDicPatternDocumentItem);
      result.BuildSchema();
      return result;
    }

    public void Update()
    {
      ReportUpdater.UpdateReport<WorkPlaceDictionary, WpDictUpdateCommand>(this);
    }
  }
}
