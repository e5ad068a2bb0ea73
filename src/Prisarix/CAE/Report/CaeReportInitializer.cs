/*
 * Prepares each report type before use. For each one it registers a schema from that type's own
 * assembly. It also points the type's static `ConfigPath` at a config file under the user data
 * folder from the global variables service. Each `Init` method handles one report type, and the
 * methods do not depend on each other.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Acad;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.CAE.Report;

[Component]
public sealed class CaeReportInitializer : ICaeReportInitializer
{
    private readonly IGlobVarsService _globVarsService;

    public CaeReportInitializer ([NotNull] IGlobVarsService globVarsService)
    {
        // Failing here makes a missing service show up at construction rather than when an `Init`
        // method runs.
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        _globVarsService = globVarsService;
    }

    public void InitWorkingDrawingList ()
    {
        // Both `CreateSchema` and `ConfigPath` are static, so calling this again re-registers and
        // overwrites them for the whole process.
        CAE.WorkingDrawingsList.CreateSchema(new List<Assembly> { typeof(CAE.WorkingDrawingsList).Assembly });
        CAE.WorkingDrawingsList.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, "Report\\Register\\Register.config");
    }

    public void InitAppliedDocsList ()
    {
        CAE.AppliedDocsList.CreateSchema(new List<Assembly> { typeof(CAE.AppliedDocsList).Assembly });
        CAE.AppliedDocsList.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, "Report\\DocRegister\\DocRegister.config");
    }

    public void InitWorksScopeList ()
    {
        WorksScopeList.WorksScopeList.CreateSchema(new List<Assembly> { typeof(WorksScopeList.WorksScopeList).Assembly });
        WorksScopeList.WorksScopeList.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, "Report\\WorksRegister\\WorksRegister.config");
    }

    public void InitPenetrationReport ()
    {
        var assemblies = new List<Assembly>();
        assemblies.Add(typeof(Penetration.PenetrationReport).Assembly);
        // Here the config path is set before the schema is created, while the other report types
        // do it the other way round.
        Penetration.PenetrationReport.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, "Report", "PenetrationReport", "PenetrationReport.config");
        Penetration.PenetrationReport.CreateSchema(assemblies);
    }
}
