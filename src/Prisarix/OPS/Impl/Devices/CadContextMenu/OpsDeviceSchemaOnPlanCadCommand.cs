/*
 * Defines the schema-on-plan CAD command for OPS devices by narrowing the generic
 * SchemaOnPlanCadCommand to IOpsDevice. Every service is passed straight to the base class, which
 * carries the command's behaviour. This class adds only the command name and the OPS-specific
 * interface, and the matching command builder receives the command through that interface.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu;

[CadCommand]
public sealed class OpsDeviceSchemaOnPlanCadCommand
    : SchemaOnPlanCadCommand<IOpsDevice>, IOpsDeviceSchemaOnPlanCadCommand
{
    public OpsDeviceSchemaOnPlanCadCommand(
        ICadDocumentScale documentScale,
        IEngProjectService engProjectService,
        IScaledSelectionService scaledSelectionService,
        IAcadReportService acadReportService,
        IAcadDBSetter acadDBSetter,
        IAcadWoLinker acadWoLinker,
        ICadOpenService openService,
        IMessageBox messageBox,
        IAcadArxService acadArxService)
        : base(documentScale, engProjectService, scaledSelectionService,
               acadReportService, acadDBSetter, acadWoLinker, openService,
               messageBox, acadArxService)
    {
    }

    public override string Name => "SCHEMA_ON_PLAN";
}
