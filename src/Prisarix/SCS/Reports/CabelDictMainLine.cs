/*
 * Describes the main-line cable dictionary report. Its templates sit under the program
 * installation folder in Report/MainLineCableDic, and its schema name is fixed. Its config name is
 * whatever was last assigned to the static ConfigPath. CreateSchema builds a schema over the given
 * assemblies, using the cable dictionary table and field attributes and the main-line pattern item
 * type. Update hands this report to ReportUpdater together with CableDictMainLineUpdateCmd.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;
using static Prisarix.OS;
using Prisarix.SCS.AddIn.Reports.CableDictionary.MainLineReport;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.Reports
{
  public class CabelDictMainLine : ReportDocument, IReportUpdater
  {
    #region Properties
    public const string CableDicSchemaName = "CableDicPattern";

    /// <summary>
    /// Static, so all instances share it; CableDicMainLinePatternDocumentItem also reads it to find
    /// template files, and GetConfigName returns null until it is assigned.
    /// </summary>
    public static string ConfigPath { get; set; }
    #endregion

    #region ReportDocument Members
    public override string GetBaseFolder()
    {
      // Example: with installation folder C:\App the result is C:\App\Report\MainLineCableDic.
      var path = CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation;

      path = PathCombiner.Combine(path, "Report");
      path = PathCombiner.Combine(path, "MainLineCableDic");

      return path;
    }

    public override string GetSchemaName()
    {
      return CableDicSchemaName;
    }

    public override string GetConfigName()
    {
      return ConfigPath;
    }

    public static DocSchema CreateSchema(List<Assembly> assemblies)
    {
      var docSchema = DocSchema.Create(CableDicSchemaName);
      docSchema.Assemblies.AddRange(assemblies);
      docSchema.TableAttributes.Add(typeof(CableDicTableAttribute));
      docSchema.FieldAttributes.Add(typeof(CableDicFieldAttribute));
      docSchema.DocumentItemType = typeof(CableDicMainLinePatternDocumentItem);
      docSchema.BuildSchema();
      return docSchema;
    }
    #endregion

    #region IReportUpdater Members

    public void Update()
    {
      ReportUpdater.UpdateReport<CabelDictMainLine, CableDictMainLineUpdateCmd>(this);
    }

    #endregion
  }
}
