/*
 * Binds the generic schema-on-plan CAD command to opening kits and gives it its own command name.
 * All behaviour comes from the SchemaOnPlanCadCommand base, and the constructor passes every
 * injected service to it unchanged. The matching command builder receives this command through the
 * IAcadOpeningKitSchemaOnPlanCadCommand interface it implements.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AcadOpeningKitSchemaOnPlanCadCommand : SchemaOnPlanCadCommand<AcadOpeningKit>,
    IAcadOpeningKitSchemaOnPlanCadCommand
{
    public AcadOpeningKitSchemaOnPlanCadCommand(ICadDocumentScale documentScale,
        IEngProjectService engProjectService,
        IScaledSelectionService scaledSelectionService, IAcadReportService acadReportService,
        IAcadDBSetter acadDBSetter,
        IAcadWoLinker acadWoLinker,
        ICadOpenService openService,
        IMessageBox messageBox,
        IAcadArxService acadArxService)
        : base(documentScale,
            engProjectService, 
            scaledSelectionService,
            acadReportService, 
            acadDBSetter, 
            acadWoLinker, 
            openService,
            messageBox,
            acadArxService)
    {
    }
    
    /// <summary>
    /// This is the name that the support checkers key their caches on.
    /// </summary>
    public override string Name => "OPENING_SCHEMA_ON_PLAN";
}
