/*
 * Prepares ASU specification output. Install sets the configuration path under the user data
 * folder, the stamp data type and the cached type used for ElWire. It then builds the
 * SpecificationPattern schema from five assemblies, unless that schema is already registered.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Objects.Opening;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.WireCommon.Reports;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Настраивает формирование спецификаций АСУ: путь к конфигурации,
/// данные штампа и схему спецификации, если её ещё нет.
/// </summary>
[Component]
public sealed class AsuSpecificationInstaller : IAsuSpecificationInstaller
{
    private readonly IGlobVarsService _globVars;

    public AsuSpecificationInstaller(IGlobVarsService globVars)
    {
        Guard.ThrowIf.Argument.IsNull(globVars);
        _globVars = globVars;
    }

    public void Install()
    {
        Prisarix.CAE.Specification.ConfigPath = OS.PathCombiner.Combine(_globVars.UserDataPath, @"Report\Equip\Specification.config");
        ReportDocument.ReportStampDataProvider = typeof(ScsOpsReportStampData);
        ExtraDataCollector.ForceCachedTypes[typeof(ElWire)] = typeof(ScsCord);

        // The static settings above are reapplied on every call. Only schema creation is skipped
        // once the schema exists, so repeated installs do not rebuild it.
        if (DocSchema.GetSchema("SpecificationPattern") != null)
            return;

        // The schema is built from these assemblies, including the one holding the ASU row
        // classes, with SpecTableRootAttribute passed as the root type.
        var assemblies = new List<System.Reflection.Assembly>
        {
            typeof(DbOpeningElement).Assembly,
            typeof(AcadOpeningKit).Assembly,
            typeof(IAcadNetFactory).Assembly,
            typeof(CadLayerService).Assembly,
            typeof(AsuSensorSpecRow).Assembly,
        };

        Prisarix.CAE.Specification.CreateSchema(assemblies, typeof(SpecTableRootAttribute));
    }
}
