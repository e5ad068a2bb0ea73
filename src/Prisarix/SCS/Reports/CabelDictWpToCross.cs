/*
 * Describes the WpToCross cable dictionary report, laid out like the main-line one. Its folder is
 * Report/WpToCrossCableDic under the program installation, its schema name is fixed, and its
 * config name comes from the static ConfigPath. CreateSchema registers the given assemblies and
 * the cable dictionary attributes, then sets the WpToCross pattern item type. It builds the schema
 * before returning it. Update runs ReportUpdater with CabelDictWpToCrossUpdateCmd.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.SCS.AddIn.Reports.CableDictionary.WpToCrossReport;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Studio.Core;

namespace Prisarix.SCS.Reports
{
  public class CabelDictWpToCross : ReportDocument, IReportUpdater
  {
    #region Properties
    public const string CableDicSchemaName = "WpToCrossCableDicPattern";

    /// <summary>
    /// Static, so all instances share it; CableDicWpToCrossPatternDocumentItem takes the folder of
    /// this path as its template folder, and GetConfigName returns null until it is assigned.
    /// </summary>
    public static string ConfigPath { get; set; }
    #endregion

    #region ReportDocument Members
    public override string GetBaseFolder()
    {
      // Example: with installation folder C:\App the result is C:\App\Report\WpToCrossCableDic.
      var path = CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation;

      path = PathCombiner.Combine(path, "Report");
      path = PathCombiner.Combine(path, "WpToCrossCableDic");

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
      docSchema.DocumentItemType = typeof(CableDicWpToCrossPatternDocumentItem);
      docSchema.BuildSchema();
      return docSchema;
    }
    #endregion

    #region IReportUpdater Members

    public void Update()
    {
      ReportUpdater.UpdateReport<CabelDictWpToCross, CabelDictWpToCrossUpdateCmd>(this);
    }
    #endregion
  }
}
