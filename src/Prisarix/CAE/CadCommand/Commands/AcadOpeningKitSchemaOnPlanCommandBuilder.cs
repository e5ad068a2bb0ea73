/*
 * Supplies the context-menu entry for the opening-kit schema-on-plan command. The generic
 * SchemaOnPlanCommandBuilder base does the work, given the injected command and a localized
 * caption.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan;
using Prisarix.Acad.ObjectService;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands;

[CommandBuilder]
public sealed class AcadOpeningKitSchemaOnPlanCommandBuilder: 
    SchemaOnPlanCommandBuilder<CAE.Objects.Opening.AcadOpeningKit>
{
    public AcadOpeningKitSchemaOnPlanCommandBuilder(IAcadOpeningKitSchemaOnPlanCadCommand cadCommand) 
        : base(cadCommand)
    {
    }

    public override string Name => nameof(AcadOpeningKitSchemaOnPlanCommandBuilder);

    /// <summary>
    /// Returns the already localized text and looks it up again on every read.
    /// </summary>
    protected override string LocalizationKey => SR.CW_OPENING_SCHEMA_ON_PLAN.GetLocalizedString();
}
